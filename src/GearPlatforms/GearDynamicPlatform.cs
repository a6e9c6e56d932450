/*
 * resetParamWithConfig turns P into a box minPos..maxPos and a signed starting velocity.
 * handleMovement finds the riders standing on the top before the base move, moves, reverses any
 * velocity component heading out past the box, then shifts the riders by the platform's own
 * displacement. The collide handlers point the velocity away from the side that was hit.
 */
using UnityEngine;

// a platform (a gear tile) moving along its track and carrying what stands on it; it turns back at the track's
// ends and at what stops it. P: [0] xSpeed, [1] x distance in tiles, [2] dirX, [3] ySpeed, [4] y distance, [5] dirY
public class GearDynamicPlatform : SimpleGear {
	public DecorPlatformTrack decorTrack;
	public Vector3 minPos;
	public Vector3 maxPos;

	public GearDynamicPlatform() {
	}

	public override void reset() {
		currentAnimationName = "SingleFrame";
		isSingleFrame = true;
		singleSpriteName = "GearDynamicPlatform 0";
		base.reset();
		gravity = 0;
		isStopByCollider = false;
		isIgnorePlayerHitBySelf = true;
		isIgnoreThisHitByPlayer = true;
		currentTileType = CTileType.Solid;
		// Removing each handler before adding it keeps exactly one subscription, however often
		// reset runs.
		onCollideDown -= GearDynamicPlatform_onCollideDown;
		onCollideUp -= GearDynamicPlatform_onCollideUp;
		onCollideLeft -= GearDynamicPlatform_onCollideLeft;
		onCollideRight -= GearDynamicPlatform_onCollideRight;
		onCollideDown += GearDynamicPlatform_onCollideDown;
		onCollideUp += GearDynamicPlatform_onCollideUp;
		onCollideLeft += GearDynamicPlatform_onCollideLeft;
		onCollideRight += GearDynamicPlatform_onCollideRight;
	}

	public override void resetParamWithConfig() {
		base.resetParamWithConfig();
		minPos = maxPos = gameObject.transform.position;
		if(paramConfig != null) {
			string[] p = paramConfig.stringParamArr;
			// With p[1]=3, tileW 16 and p[2]=-1, endPos lies 48 px left of the start. Min/Max sort
			// the two points so the box is valid in either direction.
			Vector3 endPos = minPos + new Vector3(NHelper.ParseFloat(p[1]) * Game.Instance.map.tileW * NHelper.ParseInt(p[2]),
				NHelper.ParseFloat(p[4]) * Game.Instance.map.tileH * NHelper.ParseInt(p[5]));
			minPos = Vector3.Min(minPos, endPos);
			maxPos = Vector3.Max(maxPos, endPos);
			// Speed is signed by direction: p[0]=2 with p[2]=-1 gives xVel -2.
			xVel = NHelper.ParseFloat(p[0]) * NHelper.ParseInt(p[2]);
			yVel = NHelper.ParseFloat(p[3]) * NHelper.ParseInt(p[5]);
			if(decorTrack != null) {
				decorTrack.transform.SetParent(gameObject.transform.parent);
				decorTrack.drawTrack(xVel == 0, minPos, maxPos);
			}
		}
	}

	public override void handleMovement(float dt) {
		// Riders are collected before moving, since once the platform moves their feet no longer
		// sit on its top.
		var riders = Game.Instance.entities.FindAll(e => e != this && e.isTestGearTile && e.alive && e.selfCollider != null && isCarrying(e.selfCollider.bounds));
		float lastX = x, lastY = y;
		base.handleMovement(dt);
		// Reverses only when past an end and still heading outward, so an overshoot doesn't flip
		// the velocity back and forth every frame.
		if(x <= minPos.x && xVel < 0 || x >= maxPos.x && xVel > 0) {
			xVel = -xVel;
		}
		if(y <= minPos.y && yVel < 0 || y >= maxPos.y && yVel > 0) {
			yVel = -yVel;
		}
		foreach(var rider in riders) {
			rider.x += x - lastX;
			rider.y += y - lastY;
			rider.applyTransform();
		}
	}

	// the box stands on the platform's top
	private bool isCarrying(Bounds b) {
		Bounds box = selfCollider.bounds;
		// Feet must sit within 0.01 of the top, and the horizontal overlap must be strict.
		return Mathf.Abs(b.min.y - box.max.y) < 0.01f && b.min.x < box.max.x && box.min.x < b.max.x;
	}

	protected void GearDynamicPlatform_onCollideDown(Entity entity = null) {
		yVel = Mathf.Abs(yVel);
	}

	protected void GearDynamicPlatform_onCollideUp(Entity entity = null) {
		yVel = -Mathf.Abs(yVel);
	}

	protected void GearDynamicPlatform_onCollideLeft(Entity entity = null) {
		xVel = Mathf.Abs(xVel);
	}

	protected void GearDynamicPlatform_onCollideRight(Entity entity = null) {
		xVel = -Mathf.Abs(xVel);
	}
}
