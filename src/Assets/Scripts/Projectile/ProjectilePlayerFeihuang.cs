/*
 * Configures a "feihuangshi" projectile driven by SineMove from the owner's position at spawn. It
 * starts at speed 7 toward the owner's facing side, with range 25 and swing gap 0.04, and deals a
 * flat 40 damage with a hit count limit of 5.
 */
using UnityEngine;

public class ProjectilePlayerFeihuang : SimpleProjectile
{
	public override void abs_resetProjectileConfig ()
	{
		config = new SimpleProjectileConfig ();
		config.aniName = "feihuangshi";
		config.testWall = false;
        config.collisionDie = false;
		config.damageValue = 40f;
		config.duration = 3;
		config.realH = 16;
		config.realW = 16;
		config.gravity = 0f;
		config.effectScale = 0.5f;
		config.hitCountLimit = 5;
		// dirX stays 1 whichever way the owner faces; the facing side comes only from startVec.
		config.dirX = 1;
		var startTrace = AddEntityBehavior<SineMove> ();
		startTrace.originPos = new Vector3 (owner.x, owner.y);
		startTrace.startVec = (owner.scaleX > 0 ? Vector3.right : Vector3.left) * 7f;
		startTrace.range = 25;
		startTrace.swingGap = 0.04f;
		EnableProjectileBehavior<SineMove> ();
	}

	public override void reset ()
	{
		base.reset ();
	}
}
