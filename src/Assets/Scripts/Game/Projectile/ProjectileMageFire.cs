/*
 * Moves mage fireballs along spiral paths around a point 20 units above the owner. The caller
 * picks a mode with SetFireIndex1 or SetFireIndex2, whose index sets the start angle in 30-degree
 * steps. Mode 1 spirals outward around a fixed centre. Mode 2 grows its radius from 10 to 41 while
 * its centre drifts one unit per step toward where the player was.
 */
using UnityEngine;

public class ProjectileMageFire : SimpleProjectile
{
	int fireIndex1;
	int fireIndex2;
	Vector3 fire2Offset;
	float currentR;
	float fire_rotation;
	Vector3 circlePoint;
	public override void abs_resetProjectileConfig ()
	{
		config = new SimpleProjectileConfig ();
		config.aniName = "magefire";
		config.testWall = false;
		config.collisionDie = false;
		config.interval = 1;
		config.damageValue = 1f;
		config.duration = 16;
		config.isPlayer = false;
		config.gravity = 0;
		config.effectScale = 1.5f;
		config.mapBorderDie = false;
		config.dirX = 1;
		config.isDieWhenAniEnd = false;
		config.boxColliderCenter = new Vector2 (0, -12f);
		config.boxColliderSize = new Vector2 (8, 8);
		config.testEntityType = new TestEntityType[]{ TestEntityType.PLAYER };
		config.dieParticleTypes = FXParticleTypes.None;
		config.disappearMode = ProjectileDisappearType.HitCheckAll;
		isIntPos = false;
		fireIndex1 = -1;
		fireIndex2 = -1;
	}

	public override void handleMovement (float dt)
	{
		// Both indices are reset to -1 in the config reset, so if neither setter is called only
		// the base movement runs.
		if (fireIndex1 != -1) {
			
			currentR++;
			fire_rotation += 0.02f;
			// Position comes straight from polar coordinates. For example, index 3 starts at 90
			// degrees, so after one step with radius 1 the fire is about 1 unit above circlePoint.
			float fx = currentR * Mathf.Cos (fire_rotation) + circlePoint.x;
			float fy = currentR * Mathf.Sin (fire_rotation) + circlePoint.y;
			this.x = fx;
			this.y = fy;
		} else if (fireIndex2 != -1) {
			if (currentR <= 40) {
				currentR++;
			}

			fire_rotation += 0.02f;
			circlePoint += fire2Offset;
			float fx = currentR * Mathf.Cos (fire_rotation) + circlePoint.x;
			float fy = currentR * Mathf.Sin (fire_rotation) + circlePoint.y;
			this.x = fx;
			this.y = fy;
		}
		base.handleMovement (dt);
	}

	public void SetFireIndex1 (int index)
	{
		currentR = 0;
		fire_rotation = 0;
		fireIndex1 = index;
		fire_rotation = 30 * Mathf.Deg2Rad * fireIndex1;
		circlePoint = new Vector3 (owner.x, owner.y) + new Vector3 (0, 20f);

		float x = 10 * Mathf.Cos (fire_rotation) + circlePoint.x;
		float y = 10 * Mathf.Sin (fire_rotation) + circlePoint.y;
		config.forcePos = new Vector2 (x, y);

	}

	public void SetFireIndex2 (int index)
	{

		currentR = 10;
		fire_rotation = 0;
		fireIndex2 = index;
		fire_rotation = 30 * Mathf.Deg2Rad * fireIndex2;
		circlePoint = new Vector3 (owner.x, owner.y) + new Vector3 (0, 20f);

		float x = 10 * Mathf.Cos (fire_rotation) + circlePoint.x;
		float y = 10 * Mathf.Sin (fire_rotation) + circlePoint.y;
		config.forcePos = new Vector2 (x, y);
		// The drift direction is taken once, from the player's position at call time, and scaled
		// to length 1 per step.
		fire2Offset = new Vector3 (Game.Instance.player.x, Game.Instance.player.y) - circlePoint;
		fire2Offset = fire2Offset.normalized * 1f;
	}

}
