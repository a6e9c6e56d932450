/*
 * Configures a lamp that starts at rest, falls under half gravity, and dies on collision with
 * walls or the player. When it dies, it spawns a ProjectileLampFire where it was.
 */
using UnityEngine;

public class ProjectileGhostLamp : SimpleProjectile
{

	public override void abs_resetProjectileConfig ()
	{
		config = new SimpleProjectileConfig ();
		config.singleSpriteName = "BossGhostLamp";
		config.testWall = true;
		config.collisionDie = true;
		config.damageValue = 1f;
		// With int.MaxValue as the duration, the lifetime is effectively unbounded, so
		// collisionDie is what ends the lamp.
		config.duration = int.MaxValue;
		config.testEntityType = new TestEntityType[] { TestEntityType.PLAYER };
		config.isDieWhenAniEnd = false;
		config.gravity = 0.5f;
		config.effectScale = 1;
		config.dieParticleTypes = FXParticleTypes.None;
		config.isIgnoreOwnerScaleX = true;
		config.isIgnoreGravityScaleY = false;

		config.disappearMode = ProjectileDisappearType.HitCheckAll;

		config.dieEffectName = "EffectStarFire";
		config.dieEffectPosOffset = new Vector3 (0, 5f);
		config.ignorePlatformCollisions = false;
		config.boxColliderCenter = new Vector2 (0, -8);
		config.boxColliderSize = new Vector2 (16, 16);
		xVel = 0;
		yVel = 0;
	}

	public override void reset ()
	{
		base.reset ();
	}

	public override void emitProjectileWhenDie ()
	{
		base.emitProjectileWhenDie ();
		// The spawned fire shares this lamp's owner. forcePos pins it to the lamp's last x and y,
		// and emitDir is set to 0 before ReadyToShoot launches it.
		var p = Game.Instance.fxManager.emitNewSimpleProjectileByT<ProjectileLampFire>(owner, false);
		p.config.forcePos = new Vector2(x, y);
		p.emitDir = 0;
		p.ReadyToShoot ();
	}
}
