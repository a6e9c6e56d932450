/*
 * Configures a "Spittle" projectile for a flat 50 damage, with 2010 in its target buff list. It
 * moves toward the owner's facing side at a constant start speed of 7 with no acceleration.
 */
using UnityEngine;

public class ProjectilePlayerSpittle : SimpleProjectile
{
	public override void abs_resetProjectileConfig ()
	{
		config = new SimpleProjectileConfig ();
		config.aniName = "Spittle";
		config.testWall = false;
        config.collisionDie = false;
        config.damageValue = 50f;
		config.duration = 3;
		config.gravity = 0f;
		config.effectScale = 1.0f;
		config.targetBuffList = new[]{ 2010 };
		config.dirX = owner.scaleX > 0 ? 1 : -1;
		config.startPosOffset = new Vector3 (0f, -4f, 0f);
		// The hit area is 32 wide and 24 high, with a width offset of 14, and it starts 4 units
		// below the spawn point.
		config.realH = 24;
		config.realW = 32;
		config.realWOffset = 14;
		config.targetBuffList = new[]{ 2010 };
		var startTrace = AddEntityBehavior<StraightTrace> ();
		startTrace.rotateOffset = 0f;
		startTrace.startVec = (owner.scaleX > 0 ? Vector3.right : Vector3.left) * 7f;
		startTrace.acceleratedSpeed = 0f;
		startTrace.needRotate = false;
		startTrace.rotateOffset = 180;
		EnableProjectileBehavior<StraightTrace> ();
	}

	public override void reset ()
	{
		base.reset ();
	}
}
