/*
 * Configures a slow player bullet with the "projectileBullet07" animation that tests walls, dies
 * on collision, and hits enemies and gear for the player's Damage.
 */
using UnityEngine;

public class ProjectilePlayerMagic : SimpleProjectile
{
	public override void abs_resetProjectileConfig ()
	{
		config = new SimpleProjectileConfig ();
		config.aniName = "projectileBullet07";
		config.testWall = true;
        config.collisionDie = true;
        config.damageValue = Game.Instance.player.Damage;
		config.duration = 2f;
		config.isPlayer = true;
		config.testEntityType = new[]{ TestEntityType.ENEMY, TestEntityType.GEAR };
		config.gravity = 0f;
		config.effectScale = 1f;
		config.dirX = 1;
		config.boxColliderCenter = new Vector2 ();
		config.boxColliderSize = new Vector2 (8, 8);
		gravity = config.gravity;
		// Speed 2 signed by owner.scaleX sets the direction, since dirX is fixed at 1.
		xVel = owner.scaleX * 2f;
		yVel = 0f;
		isIntPos = false;
	}

	public override void reset ()
	{
		base.reset ();
	}
}
