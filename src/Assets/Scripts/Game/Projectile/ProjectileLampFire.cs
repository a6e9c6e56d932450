using UnityEngine;

// the fire a broken ProjectileGhostLamp leaves: it burns on the floor like ProjectileFloorFire
// and creeps along emitDir (-1 left, 1 right, 0 stays put)
public class ProjectileLampFire : SimpleProjectile
{
	public int emitDir;

	public override void abs_resetProjectileConfig ()
	{
		config = new SimpleProjectileConfig ();
		config.aniName = "lampFire";
		config.testWall = true;
		config.collisionDie = false;
		config.damageValue = 1f;
		config.duration = 3f;
		config.testEntityType = new TestEntityType[] { TestEntityType.PLAYER };
		config.gravity = 1f;
		config.isIgnoreOwnerScaleX = true;
		config.disappearMode = ProjectileDisappearType.HitCheckOnce;
		config.boxColliderCenter = new Vector2 (0, -2f);
		config.boxColliderSize = new Vector2 (16, 16);
		// The default emitDir of 0 stays put.
		emitDir = 0;
	}

	public override void ReadyToShoot ()
	{
		base.ReadyToShoot ();
		// Set after the base call, so the caller must set emitDir before this.
		xVel = emitDir;
	}
}
