/*
 * A base foe entity whose range tests set two flags from whether the live player's collider
 * overlaps its watch box and its attack box. Each frame it first clears its hit-sound flag, then
 * runs the entity update. At a ledge it may reverse and always fires onLedge; hit feedback plays
 * the prefab's hit sound, and its die zone is dieAnimationIndex. Other code turns it with
 * FaceToPlayer and takes it out of the game without dying with LetItGo.
 */
using System.Collections.Generic;
using UnityEngine;

// a foe: watches for the player, attacks in range, turns at ledges if told, plays its death zone
public class Enemy : Entity
{
	public float maxVel = 1;
	public bool isIgnorePlayerHitByWeapon;
	public int dieAnimationIndex;
	public int startOffsetX;
	public int startOffsetY;
	public Vector3 shootPointOffset;
	public int showHitTextX;
	public int showHitTextY;
	public int forceActiveIndex;
	public Entity parent;
	public List<Vector3> getterListNextFrameHorizonVec = new List<Vector3> ();
	public List<Vector3> getterListNextFrameVerticalVec = new List<Vector3> ();
	public bool isInWatchRange;
	public bool isInCanAttackRange;
	public BoxCollider watchCollider;
	public BoxCollider canAttackCollider;
	public bool enemyTurnsAtLedges;
	public string soundOnHurtPlayer = string.Empty;
	public float playerCollisionMultiplier = 1;
	public bool hasHitSound;
	public PrefabConfigEnemy PrefabConfigEnemy = new PrefabConfigEnemy ();
	public EntityEvent onLedge;

	public override void resetInitPosition (int tileX, int tileY)
	{
		base.resetInitPosition (tileX, tileY);
		// The start offsets are added after the base placement, then the transform is updated to
		// the new position.
		x += startOffsetX;
		y += startOffsetY;
		applyTransform ();
	}

	public override void onEnterFrame (float dt)
	{
		// one hit sound a frame
		hasHitSound = false;
		base.onEnterFrame (dt);
	}

	protected override void testRanges ()
	{
		testEnemyWatchRange ();
		testWeaponRange ();
	}

	public virtual void testEnemyWatchRange ()
	{
		isInWatchRange = isPlayerIn (watchCollider);
	}

	public virtual void testWeaponRange ()
	{
		isInCanAttackRange = isPlayerIn (canAttackCollider);
	}

	protected bool isPlayerIn (BoxCollider range)
	{
		var player = Game.Instance.player;
		// A null box, or a missing or dead player, counts as out of range.
		return range != null && player != null && player.alive && overlaps (range.bounds, player.selfCollider.bounds);
	}

	protected override void onLedgeFound ()
	{
		if (enemyTurnsAtLedges) {
			// moveDir.x takes the new scaleX, so the walk reverses with the facing.
			scaleX *= -1;
			moveDir.x = scaleX;
		}
		fire (onLedge);
	}

	// turns toward the target (the player) unless it is within distance px on x
	public void FaceToPlayer (int distance, Entity target = null)
	{
		if (target == null) {
			target = Game.Instance.player;
		}
		float dx = target.x - x;
		// e.g. distance 16, target at 100 and self at 90: dx is 10, not more than 16, so it does
		// not turn; turning keeps the scale's size.
		if (Mathf.Abs (dx) > distance) {
			scaleX = dx > 0 ? Mathf.Abs (scaleX) : -Mathf.Abs (scaleX);
			moveDir.x = dx > 0 ? 1 : -1;
		}
	}

	// back to the pool without dying
	public void LetItGo ()
	{
		alive = false;
		// alive is cleared in every case; removal happens only once, while started.
		if (isStarted) {
			isStarted = false;
			Game.Instance.removeEntity (this);
		}
	}

	protected override void onHitFeedback ()
	{
		PlayHitSound ();
	}

	protected virtual void PlayHitSound ()
	{
		if (!string.IsNullOrEmpty (PrefabConfigEnemy.hitSound)) {
			AudioManager.Instance.PlaySound (PrefabConfigEnemy.hitSound, gameObject);
		}
	}

	protected override int getDieZone ()
	{
		return dieAnimationIndex;
	}
}
