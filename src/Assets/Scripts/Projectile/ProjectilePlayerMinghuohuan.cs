/*
 * Configures a "niexiaoqian_ring" projectile with a 40 by 40 hit area and a flat 200 damage. It
 * starts at speed 8 toward the owner's facing side and slows with acceleration -0.25, and it is
 * set to die when its animation ends.
 */
using UnityEngine;
using System;

public class ProjectilePlayerMinghuohuan : SimpleProjectile
{
	public override void abs_resetProjectileConfig ()
	{
		config = new SimpleProjectileConfig ();
		config.aniName = "niexiaoqian_ring";
		config.testWall = false;
        config.collisionDie = false;
        config.damageValue = 200f;
		config.isDieWhenAniEnd = true;
		config.duration = Int32.MaxValue;
		config.gravity = 0f;
		config.effectScale = 0.75f;
		config.dirX = owner.scaleX > 0 ? -1 : 1;
		config.realH = 40;
		config.realW = 40;
		var startTrace = AddEntityBehavior<StraightTrace> ();
		startTrace.rotateOffset = 0f;
		startTrace.startVec = (owner.scaleX > 0 ? Vector3.right : Vector3.left) * 8f;
		startTrace.acceleratedSpeed = -0.25f;
		startTrace.needRotate = false;
		startTrace.rotateOffset = 180;
		EnableProjectileBehavior<StraightTrace> ();
	}

	public override void reset ()
	{
		base.reset ();
	}
}
