using UnityEngine;

// the hero, standing where the level puts it (its control code is not part of these scripts)
public class Player : Entity
{
	// seconds of invulnerability after a hit
	public const float hitTime = 1f;

	public float Damage = 1;
	public bool hit;
	public bool inControl = true;
	private float hitClock;
	private int lastActionState;

	public Player ()
	{
		maxHealth = 10;
	}

	public override void reset ()
	{
		currentAnimationName = "Player";
		base.reset ();
		// the tag triggers look for (RotateSpikeCollider), on the object that holds the player's collider
		selfCollider.gameObject.tag = "Player";
		gravity = 1;
		hit = false;
		lastActionState = state;
	}

	public override void onEnterFrame (float dt)
	{
		if (buffContainer.buffList.Remove (13)) {
			// buff 13, the spring jump, at the speed the spring set as it added the buff
			yVel = GearSpring.curSpringJumpSpeed;
		}
		base.onEnterFrame (dt);
		if (hit) {
			hitClock -= Game.Instance.fixedTimer.dt;
			if (hitClock <= 0) {
				hit = false;
			}
		}
		if (state != lastActionState) {
			lastActionState = state;
			DispatchEvent (new REvent (REvent.ENTITY_ACTION_STATE_CHANGE, state));
		}
	}

	public override bool takeHit (int damage, bool isCritical = false, bool ignoreText = false, Entity damageFrom = null)
	{
		if (hit || !alive) {
			return false;
		}
		// a harmless touch (0 damage) does not make the player safe
		if (damage > 0) {
			hit = true;
			hitClock = hitTime;
		}
		return base.takeHit (damage, isCritical, ignoreText, damageFrom);
	}

	protected override void testPlayerContact ()
	{
	}

	public void hitPlayerSound (GameObject go, string sound, string soundExtra)
	{
		if (!string.IsNullOrEmpty (sound)) {
			AudioManager.Instance.PlaySound (sound, go);
		}
		if (!string.IsNullOrEmpty (soundExtra)) {
			AudioManager.Instance.PlaySound (soundExtra, go);
		}
	}
}
