/*
 * Moves a small hand 16 units along moveDir.x from where it was shot, then reverses it back. Once
 * it is back at its start after turning, it stops, dies and reports to its EnemyGyro owner through
 * GyroHandDie.
 */
using UnityEngine;

public class ProjectileGyroHand : SimpleProjectile
{
	float startX;
	float endX;
	int moveState;

	public override void abs_resetProjectileConfig ()
	{
		config = new SimpleProjectileConfig ();
		config.aniName = "ProjectileGyroHand";
		config.testWall = false;
		config.collisionDie = false;
		config.interval = 1;
		config.damageValue = 1f;
		config.duration = 2f;
		config.isPlayer = false;
		config.gravity = 0;
		config.effectScale = 1;
		config.dirX = 1;
		config.isDieWhenAniEnd = false;
		config.boxColliderCenter = new Vector2 (0, 0f);
		config.boxColliderSize = new Vector2 (4, 4);
		config.testEntityType = new TestEntityType[]{ TestEntityType.PLAYER };
		config.hitCountLimit = int.MaxValue;
		config.dieParticleTypes = FXParticleTypes.None;
		config.disappearMode = ProjectileDisappearType.HitCheckAll;
		isStopByCollider = false;
		baseVel = 1;
		moveState = 1;
		isTestTile = false;
	}

	public override void ReadyToShoot ()
	{
		base.ReadyToShoot ();
		startX = x;
		endX = x+ moveDir.x*16;
		xVel = moveDir.x * baseVel;
	}

	public override void handleMovement (float dt)
	{
		base.handleMovement (dt);
		// The hand turns only when x equals endX exactly, so the speed of 1 per step has to land
		// on that value. For example, a start x of 100 with moveDir.x of 1 gives endX 116, which
		// is reached after 16 steps.
		if (x == endX) {
			xVel *= -1;
			moveState = -1;
		}

		if (x == startX && moveState == -1) {
			xVel = 0;
			die ();
		}
	}

	public override void die ()
	{
		base.die ();
		if (owner != null) {
			(owner as EnemyGyro).GyroHandDie ();
		}
	}
}
