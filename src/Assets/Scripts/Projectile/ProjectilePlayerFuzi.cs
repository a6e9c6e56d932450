/*
 * Configures a spinning "QiangDaoFuZi" projectile thrown up and forward at 45 degrees, which then
 * falls under gravity 1 and hits enemies for a flat 40 damage.
 */
using UnityEngine;
using System;

public class ProjectilePlayerFuzi : SimpleProjectile
{
	public override void abs_resetProjectileConfig ()
	{
		config = new SimpleProjectileConfig ();
		config.aniName = "QiangDaoFuZi";
		config.testWall = false;
        config.collisionDie = false;
		config.damageValue = 40f;
		config.duration = Int32.MaxValue;
		config.isPlayer = true;
		config.realH = 32;
		config.realW = 32;
		config.gravity = 1f;
		config.effectScale = 0.5f;
		config.dirX = -1;
		config.testEntityType = new[]{ TestEntityType.ENEMY };
		// Normalizing (1,1) and scaling by 10 gives about 7.07 on each axis, with x negative when
		// the owner faces left.
		var vel = (owner.scaleX > 0 ? new Vector3 (1, 1).normalized : new Vector3 (-1, 1).normalized) * 10;
		xVel = vel.x;
		yVel = vel.y;
		var aniTrace = AddEntityBehavior<AutoRotateSelf> ();
		aniTrace.rotateSpeed = -20f;
		EnableProjectileBehavior<AutoRotateSelf> ();
	}

	public override void reset ()
	{
		base.reset ();
	}
}
