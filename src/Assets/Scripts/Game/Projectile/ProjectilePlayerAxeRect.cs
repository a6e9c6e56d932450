/*
 * Creates the player's short axe-swing hit box, a single-frame sprite placed just ahead of the
 * owner. It slides 15 units forward while fading out over 0.2 seconds and then dies.
 */
using UnityEngine;

public class ProjectilePlayerAxeRect : SimpleProjectile
{
	public override void abs_resetProjectileConfig()
	{
		config = new SimpleProjectileConfig();
		isSingleFrame = true;
		config.singleSpriteName = "axeEffect";
		config.testWall = false;
		config.collisionDie = false;
		config.dieParticleTypes = FXParticleTypes.None;
		// One extra damage is added when the player's horizontal speed is at least 3; for example,
		// damage 2 at xVel -3.5 becomes 3.
		config.damageValue = Game.Instance.player.Damage + (Mathf.Abs(Game.Instance.player.xVel) >= 3 ? 1 : 0);
		config.duration = 0.2f;
		config.isPlayer = true;
		config.testEntityType = new TestEntityType[]{ TestEntityType.ENEMY, TestEntityType.GEAR };
		config.gravity = 0;
		config.effectScale = 1f;
		config.dirX = owner.scaleX > 0 ? 1 : -1;
		config.boxColliderCenter = new Vector2(0, 0);
		config.boxColliderSize = new Vector2(19, 25);
		// The start point leads the owner by 18 units in its facing, plus twice its current xVel,
		// and sits 6 units lower.
		config.forcePos = new Vector2(owner.x + owner.scaleX * 18 + owner.xVel * 2, owner.y - 6);
		gravity = config.gravity;
		xVel = 0;
		yVel = 0;
		isIntPos = false;
		config.hitCountLimit = 1;
		config.disappearMode = ProjectileDisappearType.HitCheckAll;
	}

	public override void ReadyToShoot ()
	{
		// Cancelling tweens first stops an old fade on a reused object from calling die on the new
		// swing.
		LeanTween.cancel (gameObject);
		base.ReadyToShoot ();
		currentSprite.color = new Color (1, 1, 1, 1);
		LeanTween.value (gameObject, (alpha)=> {
			this.alpha = alpha;
		}, 1, 0, 0.2f)
			.setOnComplete(()=>{
			die();
		});
		LeanTween.value (gameObject, (val) => {
			this.x = val;
		}, x, x + owner.scaleX * 15, 0.2f);
	}

	public override void reset()
	{
		base.reset();
	}
}
