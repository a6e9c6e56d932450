/*
 * Configures a "hudiexianzi_bishou" projectile for a flat 50 damage, with a 28 by 8 hit area
 * starting 6 units below the spawn point. StraightTrace moves it from a slow start speed of 4 with
 * acceleration 0.5, and rotateOffset stays at 0.
 */
using UnityEngine;

public class ProjectilePlayerLiuye : SimpleProjectile
{
	public override void abs_resetProjectileConfig ()
	{
		config = new SimpleProjectileConfig ();
		config.aniName = "hudiexianzi_bishou";
		config.testWall = false;
        config.collisionDie = false;
		config.damageValue = 50f;
		config.duration = 3;
		config.gravity = 0f;
		config.effectScale = 0.35f;
		config.dirX = owner.scaleX > 0 ? 1 : -1;
		config.realH = 8;
		config.realW = 28;
		config.startPosOffset = new Vector3 (0f, -6f, 0f);
		var startTrace = AddEntityBehavior<StraightTrace> ();
		startTrace.rotateOffset = 0f;
		startTrace.startVec = (owner.scaleX > 0 ? Vector3.right : Vector3.left) * 4f;
		startTrace.acceleratedSpeed = 0.5f;
		startTrace.needRotate = false;
		EnableProjectileBehavior<StraightTrace> ();
	}

	public override void reset ()
	{
		base.reset ();
	}
}
