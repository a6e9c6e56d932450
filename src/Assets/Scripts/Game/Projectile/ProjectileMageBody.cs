/*
 * Configures a long-lived mage body that, on each movement step after the base handling, points
 * its velocity straight at the player's current position at speed 1.
 */
using UnityEngine;

public class ProjectileMageBody : SimpleProjectile
{
	public bool stop;
	Vector3 playerPos;
	Vector3 myPos;

	public override void abs_resetProjectileConfig ()
	{
		config = new SimpleProjectileConfig ();
		config.aniName = "magebody";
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
		config.boxColliderSize = new Vector2 (16, 32);
		config.testEntityType = new TestEntityType[]{ TestEntityType.PLAYER };
		config.dieParticleTypes = FXParticleTypes.None;
		config.disappearMode = ProjectileDisappearType.HitCheckAll;
		baseVel = 1;
		isIntPos = false;
		stop = false;
	}

	public override void handleMovement (float dt)
	{
		base.handleMovement (dt);
		playerPos = Game.Instance.player.transform.position;
		myPos = transform.position;
		Vector3 dir = playerPos - myPos;
		// Normalizing keeps the speed at baseVel whatever the distance; for example, an offset of
		// (30, 40) gives a velocity of (0.6, 0.8). If the body is on the player, Unity's
		// normalized returns zero and the body halts.
		var vel = dir.normalized * baseVel;
		xVel = vel.x;
		yVel = vel.y;
	}

	public override void ReadyToShoot ()
	{
		base.ReadyToShoot ();
		myPos = transform.position;
		stop = false;
	}


}
