/*
 * Configures a thrown player axe that arcs under gravity, hits enemies and gear once for the
 * player's current damage, and lasts eight seconds.
 */
using UnityEngine;

public class ProjectilePlayerAxe : SimpleProjectile
{
	public override void abs_resetProjectileConfig()
	{
		config = new SimpleProjectileConfig();
		config.aniName = "projectileAxe";
		config.testWall = false;
		config.collisionDie = false;
		config.damageValue = Game.Instance.player.Damage;
		config.duration = 8;
		config.testEntityType = new TestEntityType[]{ TestEntityType.ENEMY, TestEntityType.GEAR };
		config.isDieWhenAniEnd = false;
		config.gravity = 1f;
		config.effectScale = 1;
		config.dieParticleTypes = FXParticleTypes.None;
		config.isIgnoreOwnerScaleX = true;
		config.dirX = owner.scaleX > 0 ? 1 : -1;

		config.disappearMode = ProjectileDisappearType.HitCheckOnce;
		config.dieEffectName = string.Empty;
		config.ignorePlatformCollisions = false;
		config.boxColliderCenter = new Vector2(0, 0);
		config.boxColliderSize = new Vector2(16, 16);

		// The launch velocity has length 10 toward the owner's facing and up against gravity. For
		// example, dirX 1 with gravityDir.y -1 gives (1, 3) normalized, about (3.16, 9.49).
		Vector3 dir = new Vector3(config.dirX, 3f * -owner.gravityDir.y) .normalized* (10);
		xVel = dir.x;
		yVel = dir.y;
	}

	public override void reset()
	{
		base.reset();
	}

	public override void ReadyToShoot ()
	{
		base.ReadyToShoot ();
	}
}
