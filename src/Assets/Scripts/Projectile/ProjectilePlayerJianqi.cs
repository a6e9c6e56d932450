/*
 * Configures a "jianqi" projectile that moves straight toward the owner's facing side at start
 * speed 10 with no acceleration, and is set to die when its animation ends.
 */
using UnityEngine;

public class ProjectilePlayerJianqi : SimpleProjectile
{
	public override void abs_resetProjectileConfig ()
	{
		config = new SimpleProjectileConfig ();
		config.aniName = "jianqi";
		config.testWall = false;
		config.isDieWhenAniEnd = true;
        config.collisionDie = false;
		// Damage is half the total DMG_FINAL attribute from AttrMng, read once at configuration; a
		// total of 120 gives 60.
		config.damageValue = AttrMng.Instance.getTotalAttrValue(AttrType.DMG_FINAL) * 0.5f;
		config.duration = 1;
		config.gravity = 0f;
		config.effectScale = 0.5f;
		config.dirX = owner.scaleX > 0 ? 1 : -1;
		config.startPosOffset = new Vector3 (0f, -4f, 0f);
		config.realH = 8;
		config.realW = 32;
		var startTrace = AddEntityBehavior<StraightTrace> ();
		startTrace.rotateOffset = 0f;
		startTrace.startVec = (owner.scaleX > 0 ? Vector3.right : Vector3.left) * 10f;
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
