/*
 * A spinning saw hazard that slides back and forth along a straight track and hurts the player on
 * contact. reset sets the defaults. resetParamWithConfig then reads the path and speeds from the
 * config, derives the travel bounds and builds the visible track. Each frame, handleMovement steps
 * the position and reverses each axis at the bounds, while handleAnimation spins the sprite.
 */
using UnityEngine;
using tk2dRuntime.TileMap;

public class GearSaw : SimpleGear {

	private float rotateSpeed;
	private float xSpeed;
	private int xDirection;
	private float ySpeed;
	private int yDirection;
	private int moveTileNum;
	private int moveDistance;
	private Vector3 minPos;
	private Vector3 maxPos;
	private tk2dSprite[] spriteCenterArr;
	private float rotateSelf;

	public Transform transPointRoot;
	public tk2dSprite spriteHead;
	public tk2dSprite spriteCenter;
	public tk2dSprite spriteEnd;

	public GearSaw () {
	}

	public override void reset () {
		currentAnimationName = "GearSaw";
		base.reset();

		gravity = 0;
		airborne = true;
		weight = int.MaxValue;
		damage = 1;
		isIgnorePlayerHitBySelf = false;
		isIgnoreThisHitByPlayer = true;
		isIgnorePlayerInteractive = true;
		isIntPos = true;
		isTestTile = false;
		isStopByCollider = false;
		moveTileNum = 6;
		moveDistance = moveTileNum * Game.Instance.map.tileW;

		rotateSpeed = 24;

		state = 1;
	}

	public override void resetParamWithConfig () {
		base.resetParamWithConfig();
		if (paramConfig != null) {
			Vector3 startPos = this.gameObject.transform.position;
			// Config layout: rotation step, x direction, x speed, y direction, y speed, track
			// length in tiles.
			rotateSpeed = NHelper.ParseFloat(paramConfig.stringParamArr[0]);
			xDirection = NHelper.ParseInt(paramConfig.stringParamArr[1]);
			xSpeed = NHelper.ParseFloat(paramConfig.stringParamArr[2]);
			yDirection = NHelper.ParseInt(paramConfig.stringParamArr[3]);
			ySpeed = NHelper.ParseFloat(paramConfig.stringParamArr[4]);
			moveTileNum = NHelper.ParseInt(paramConfig.stringParamArr[5]);
			moveDistance = moveTileNum * Game.Instance.map.tileW;
			// The bounds are taken per axis with Min and Max, so a negative direction still gives
			// a valid box; with xDirection -1 the end lies left of the start and becomes minPos.x.
			Vector3 endPos = startPos + new Vector3(xDirection * moveDistance, yDirection * moveDistance);
			minPos = Vector3.Min(startPos, endPos);
			maxPos = Vector3.Max(startPos, endPos);
			xVel = xSpeed * xDirection;
			yVel = ySpeed * yDirection;
		}

		initPointArr();
	}

	private void initPointArr() {
		// The track root is moved up to the parent so the track stays put while the saw moves;
		// that is also why OnDestroy destroys it separately.
		transPointRoot.transform.SetParent(gameObject.transform.parent);
		transPointRoot.localPosition = Vector3.zero;

		spriteHead.transform.localPosition = new Vector3(x, y, 0);
		spriteEnd.transform.localPosition = spriteHead.transform.localPosition + new Vector3(xDirection * moveDistance, yDirection * moveDistance);
		// With moveTileNum 6 there are 5 center pieces at offsets 16 to 80 along the direction.
		// The serialized spriteCenter is reused as piece 0 and the rest are clones.
		spriteCenterArr = new tk2dSprite[moveTileNum - 1];
		for (int i = 0; i < moveTileNum - 1; i++) {
			if (i > 0) {
				spriteCenterArr[i] = GameObject.Instantiate(spriteCenter.gameObject).GetComponent<tk2dSprite>();
				spriteCenterArr[i].transform.SetParent(spriteCenter.transform.parent);
			} else {
				spriteCenterArr[i] = spriteCenter;
			}
			spriteCenterArr[i].transform.localPosition = spriteHead.transform.localPosition + new Vector3(xDirection * (i + 1) * 16, yDirection * (i + 1) * 16);
		}
	}

	public override void handleAnimation (float dt) {
		// The spin advances a fixed amount per call, not scaled by dt.
		rotateSelf = (rotateSelf + rotateSpeed) % 360;
		currentSprite.transform.rotation = Quaternion.Euler(new Vector3(0, 0, rotateSelf));
	}

	public override void handleMovement (float dt) {
		if (alive) {
			if (yVel != 0) {
				y += yVel * dt;
				if (isIntPos) {
					// Rounding away from zero moves the saw at least one whole unit per frame; for
					// example, x 10 plus 0.3 becomes 11.
					y = yVel < 0 ? Mathf.Floor(y) : Mathf.Ceil(y);
				}
			}
			if (xVel != 0) {
				x += xVel * dt;
				if (isIntPos) {
					x = xVel < 0 ? Mathf.Floor(x) : Mathf.Ceil(x);
				}
			}
		}

		// Only axes given a speed are bounded; otherwise the zero-default bounds would flip a
		// still axis.
		if (xSpeed != 0) {
			if (x <= minPos.x || x >= maxPos.x) {
				xVel *= -1;
			}
		}
		if (ySpeed != 0) {
			if (y <= minPos.y || y >= maxPos.y) {
				yVel *= -1;
			}
		}
	}

	void OnDestroy () {
		GameObject.Destroy(transPointRoot.gameObject);
	}
}
