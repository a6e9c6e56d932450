/*
 * Configures a "zhujiuyin_laser" projectile that plays its animation once and deals a flat 400
 * damage. StraightTrace moves it from start speed 7 toward the owner's facing side with
 * acceleration 1.
 */
using UnityEngine;

public class ProjectilePlayerJiguang : SimpleProjectile
{
	public override void abs_resetProjectileConfig ()
	{
		config = new SimpleProjectileConfig ();
		config.aniName = "zhujiuyin_laser";
		config.testWall = false;
        config.collisionDie = false;
        config.damageValue = 400f;
		config.duration = 3;
		config.gravity = 0f;
		config.effectScale = 0.5f;
		config.dirX = owner.scaleX > 0 ? 1 : -1;
		// The hit area is 80 wide and 8 high, with a width offset of 84.
		config.realH = 8;
		config.realW = 80;
		config.realWOffset = 84;
		config.isDieWhenAniEnd = false;
		config.isAniOnce = true;
		config.disappearMode = ProjectileDisappearType.HitCheckAll;
		var startTrace = AddEntityBehavior<StraightTrace> ();
		startTrace.rotateOffset = 0f;
		startTrace.startVec = (owner.scaleX > 0 ? Vector3.right : Vector3.left) * 7f;
		startTrace.acceleratedSpeed = 1f;
		startTrace.needRotate = false;
		startTrace.rotateOffset = 180;
		EnableProjectileBehavior<StraightTrace> ();
	}

	public override void reset ()
	{
		base.reset ();
	}
}
