/*
 * Configures a spinning "huixuanren" projectile with a 36 by 36 hit area and a flat 50 damage.
 * MovingBack moves it from a start speed of 16 toward the owner's facing side with acceleration
 * -0.8, while AutoRotateSelf turns it at -25.
 */
using UnityEngine;
using System;

public class ProjectilePlayerHuixuan : SimpleProjectile
{
	public override void abs_resetProjectileConfig ()
	{
		config = new SimpleProjectileConfig ();
		config.aniName = "huixuanren";
		config.testWall = false;
        config.collisionDie = false;
        config.damageValue = 50f;
		config.duration = Int32.MaxValue;
		config.gravity = 0f;
		config.effectScale = 1f;
		config.dirX = owner.scaleX > 0 ? -1 : 1;
		config.disappearMode = ProjectileDisappearType.HitCheckAll;
		config.realH = 36;
		config.realW = 36;
		var startTrace = AddEntityBehavior<MovingBack> ();
		startTrace.startVec = (owner.scaleX > 0 ? Vector3.right : Vector3.left) * 16f;
		startTrace.acceleratedSpeed = -0.8f;
		EnableProjectileBehavior<MovingBack> ();
		var aniTrace = AddEntityBehavior<AutoRotateSelf> ();
		aniTrace.rotateSpeed = -25f;
		EnableProjectileBehavior<AutoRotateSelf> ();
	}

	public override void reset ()
	{
		base.reset ();
	}
}
