/*
 * Configures a projectile with the "duren" animation that StraightTrace moves from a start speed
 * of 10 toward the owner's facing side, with acceleration 0.1. It deals a flat 70 damage and
 * carries 2009 in its target buff list.
 */
using UnityEngine;

public class ProjectilePlayerDuren : SimpleProjectile
{
	public override void abs_resetProjectileConfig ()
	{
		config = new SimpleProjectileConfig ();
		config.aniName = "duren";
		config.testWall = false;
        config.collisionDie = false;
		config.damageValue = 70f;
		config.duration = 3f;
		config.gravity = 0f;
		config.effectScale = 0.75f;
		// dirX is -1 when the owner faces right (scaleX > 0) and 1 otherwise, the reverse of the
		// player hit boxes.
		config.dirX = owner.scaleX > 0 ? -1 : 1;
		config.targetBuffList = new[]{ 2009 };
		var startTrace = AddEntityBehavior<StraightTrace> ();
		startTrace.rotateOffset = 0f;
		startTrace.startVec = (owner.scaleX > 0 ? Vector3.right : Vector3.left) * 10f;
		startTrace.acceleratedSpeed = 0.1f;
		startTrace.needRotate = true;
		startTrace.rotateOffset = 180;
		var aniTrace = AddEntityBehavior<AutoRotateSelf> ();
		aniTrace.rotateSpeed = -25f;
		EnableProjectileBehavior<StraightTrace> ();
	}

	public override void reset ()
	{
		base.reset ();
	}
}
