/*
 * Configures an enemy fire projectile that falls under gravity, checks walls, hits only the
 * player, does not die on collision and lasts three seconds. The other overrides only call the
 * base class.
 */
using UnityEngine;

public class ProjectileFloorFire : SimpleProjectile
{
	public override void abs_resetProjectileConfig()
	{
		config = new SimpleProjectileConfig();
		config.aniName = "floorFire";
		config.testWall = true;
		config.collisionDie = false;
		config.damageValue = 1f;
		config.duration = 3f;
		config.testEntityType = new TestEntityType[] { TestEntityType.PLAYER };
		config.isDieWhenAniEnd = false;
		config.gravity = 1f;
		config.effectScale = 1f;
		config.dieParticleTypes = FXParticleTypes.None;
		config.isIgnoreOwnerScaleX = true;
		// Direction follows the owner's facing: a positive scaleX gives 1, and zero or negative
		// gives -1, so owner must already be set when this config is built.
		config.dirX = owner.scaleX > 0 ? 1 : -1;
		config.disappearMode = ProjectileDisappearType.HitCheckOnce;
		config.dieEffectName = string.Empty;
		config.isPlayer = false;
		config.ignorePlatformCollisions = false;
		config.boxColliderCenter = new Vector2(0, -2f);
		config.boxColliderSize = new Vector2(16, 16);
	}

	public override void reset()
	{
		base.reset();
	}

	public override void ReadyToShoot()
	{
		base.ReadyToShoot();
	}

	public override void emitProjectileWhenDie ()
	{
		base.emitProjectileWhenDie ();
	}
}
