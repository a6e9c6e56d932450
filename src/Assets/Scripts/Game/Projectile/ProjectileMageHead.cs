/*
 * Sends the mage head toward where the player stood at ReadyToShoot. Its speed starts at 5 and
 * drops by 0.1 each step. When the speed reaches zero, dir becomes -1 and the head homes at speed
 * 2 toward a point 20 units above body, which must be assigned by then.
 */
using UnityEngine;

public class ProjectileMageHead : SimpleProjectile
{
	float fReverseForce;

	public bool stop;
	public int dir = 1;
	public ProjectileMageBody body;
	Vector3 playerPos;
	Vector3 myPos;

	public override void abs_resetProjectileConfig ()
	{
		config = new SimpleProjectileConfig ();
		config.aniName = "magehead";
		config.testWall = false;
		config.collisionDie = false;
		config.interval = 1;
		config.damageValue = 1f;
		config.duration = int.MaxValue;
		config.isPlayer = false;
		config.gravity = 0;
		config.effectScale = 1;
		config.dirX = owner.scaleX > 0 ? 1 : -1;
		config.isDieWhenAniEnd = false;
		config.boxColliderCenter = new Vector2 (0, 0f);
		config.boxColliderSize = new Vector2 (16, 16);
		config.testEntityType = new TestEntityType[]{ TestEntityType.PLAYER };
		config.dieParticleTypes = FXParticleTypes.None;
		config.disappearMode = ProjectileDisappearType.HitCheckAll;
		isIntPos = false;
		baseVel = 5;
		fReverseForce = 0;
		stop = false;
		dir = 1;
	}

	public override void handleMovement (float dt)
	{
		base.handleMovement (dt);
		if (dir == 1) {
			// Force runs 5, 4.9, 4.8 and so on, so after about 50 steps it is at or below zero and
			// the head turns back. The heading uses only the positions saved in ReadyToShoot.
			float force = baseVel + fReverseForce;
			fReverseForce -= 0.1f;
			Vector3 toPlayer = playerPos - myPos;
			var vel = toPlayer.normalized * force;
			xVel = vel.x;
			yVel = vel.y;
			if (force <= 0) {
				this.dir = -1;
			}
		} else if (dir == -1) {
			Vector3 crossDir = (body.transform.position + new Vector3 (0, 20) - this.transform.position).normalized;
			crossDir *= 2;
			xVel = crossDir.x;
			yVel = crossDir.y;
		}
	}

	public override void ReadyToShoot ()
	{
		base.ReadyToShoot ();
		playerPos = Game.Instance.player.transform.position;
		myPos = transform.position;
		stop = false;
	}
}
