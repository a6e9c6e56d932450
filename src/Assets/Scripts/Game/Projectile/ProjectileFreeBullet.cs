/*
 * Configures a gravity-free enemy bullet with an 8 by 8 collider that hits the player, ignores
 * walls and lasts three seconds.
 */
using UnityEngine;

public class ProjectileFreeBullet : SimpleProjectile
{
	public float startAngle;
	public override void abs_resetProjectileConfig()
	{
		config = new SimpleProjectileConfig();
		config.aniName = "bullet01";
		config.testWall = false;
		config.collisionDie = false;
		config.damageValue = 1f;
		config.duration = 3f;
		config.isPlayer = false;
		config.gravity = 0;
		config.effectScale = .5f;
		// dirX is fixed at 1 here instead of following the owner's scaleX as the other projectiles
		// in this folder do.
		config.dirX = 1;
		config.dieParticleTypes = FXParticleTypes.None;
		config.testEntityType = new TestEntityType[]{ TestEntityType.PLAYER };
		config.boxColliderCenter = new Vector2(0,0f);
		config.boxColliderSize = new Vector2(8,8);
		isIntPos = false;
	}

	public override void reset ()
	{
		base.reset ();

	}
}
