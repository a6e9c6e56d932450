/*
 * Configures a one-second, 100-damage thrown knife that flies in a straight line through a
 * StraightTrace behaviour at 8 units per step along startAngle.
 */
using UnityEngine;

public class ProjectilePlayerAnqi : SimpleProjectile
{
	public float startAngle;

	public override void abs_resetProjectileConfig()
	{
		config = new SimpleProjectileConfig();
		config.aniName = "shashou_feidao";
		config.testWall = false;
		config.collisionDie = false;
		config.damageValue = 100;
		config.duration = 1;
		config.gravity = 0;
		config.effectScale = .5f;
		config.dirX = 1;

		Vector3 dir =  Vector3.right;
		// startAngle is read during the config build, so it has to be set before then to change
		// the flight direction.
		dir = CustomTools.rotateVector3(dir, startAngle * Mathf.Deg2Rad);


		var startTrace = this.AddEntityBehavior<StraightTrace>();
		startTrace.startVec = dir*8;
		startTrace.acceleratedSpeed = 0;
		startTrace.needRotate = true;
		// The trace rotates the sprite to its path, and the 180 offset turns it around.
		startTrace.rotateOffset = 180;
		this.EnableProjectileBehavior<StraightTrace>(true);
	}

	public override void reset()
	{
		base.reset();

	}
}
