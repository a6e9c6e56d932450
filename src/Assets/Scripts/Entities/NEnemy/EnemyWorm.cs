/*
 * Worm that inches along floors, walls and ceilings, wrapping around corners by turning its
 * gravity direction. reset takes gravity from the config (down by default) and sets the matching
 * rotation and moveDir. Movement comes from addXForce animation events that set velocity along
 * moveDir, which handleMovement then bleeds away. onWallAction climbs onto a wall ahead and
 * onLedgeAction wraps over an edge. Each moves the worm, turns gravityDir, moveDir and rotation by
 * 90 degrees and applies the transform at once.
 */
using System;
using UnityEngine;

public class EnemyWorm : Enemy
{
	public EnemyWorm ()
	{
	}

	public override void reset ()
	{
		enemyTurnsAtLedges = false;
		currentAnimationName = "EnemyWorm";
		
		base.reset ();
		baseVel = 1;
		gravity = 1;
		airborne = false;
		state = 1;

		// Facing -1 reverses each case below, e.g. gravity down gives moveDir (-1, 0).
		scaleX = -1;

		onLedge -= onLedgeAction;
		onLedge += onLedgeAction;

		onWall -= onWallAction;
		onWall += onWallAction;

		gravityDir = Vector3.down;

		damage = 1;
		isIntPos = true;

		dieAnimationIndex = 2;
		currentAnimation.AnimationEventTriggered = triggerCallback;

		if (paramConfig != null && paramConfig.stringParamArr.Length > 0) {
			// Two integer params form the gravity vector; only the four unit directions match a
			// case below.
			gravityDir = new Vector3 (NHelper.ParseInt (paramConfig.stringParamArr [0]), NHelper.ParseInt (paramConfig.stringParamArr [1]));
		}

		if (gravityDir.Equals (Vector3.left)) {
			rotation = 90;
			moveDir = -Vector3.up * scaleX;
		} else if (gravityDir.Equals (Vector3.right)) {
			rotation = 270;
			moveDir = Vector3.up * scaleX;
		} else if (gravityDir.Equals (Vector3.down)) {
			rotation = 0;
			moveDir = Vector3.right * scaleX;
		} else if (gravityDir.Equals (Vector3.up)) {
			rotation = 180;
			moveDir = -Vector3.right * scaleX;
		}
	}

	private void onWallAction (Entity entity = null)
	{
		Vector3 movingDir = moveDir;

		// Target centre: shifted along moveDir and against the old gravity by half the difference
		// between width and height, which is zero for a square collider.
		var newPos = selfCollider.bounds.center + movingDir * Math.Abs (selfCollider.bounds.size.x / 2 - selfCollider.bounds.size.y / 2) - gravityDir * Math.Abs (selfCollider.bounds.size.x / 2 - selfCollider.bounds.size.y / 2);

		var offset = selfCollider.bounds.center - transform.position;
		var vct = CustomTools.rotateVector3 (offset, -Mathf.PI * 0.5f);

		var correctVct = newPos - new Vector3 (Mathf.Round (vct.x), Mathf.Round (vct.y));

		x = correctVct.x;
		y = correctVct.y;

		x = newPos.x;
		y = newPos.y;


		// The wall ahead becomes the new floor, e.g. moving (1, 0) makes gravityDir (1, 0).
		gravityDir = movingDir;

		var targetToward = CustomTools.rotateVector3 (movingDir, -Mathf.PI * 0.5f);
		// Rounding clears float error from the rotation, so later axis tests and Equals checks on
		// these vectors see exact 0 and ±1.
		moveDir = new Vector3 (Mathf.RoundToInt (targetToward.x), Mathf.RoundToInt (targetToward.y));

		rotation += 90 * scaleX;

		xVel = moveDir.x;
		yVel = moveDir.y;
		applyTransform ();

		getterListNextFrameHorizonVec.Clear ();
		getterListNextFrameVerticalVec.Clear ();

	}


	protected override void triggerCallback (tk2dSpriteAnimator animator, tk2dSpriteAnimationClip clip, int triggerIndex)
	{
		switch (clip.frames [triggerIndex].eventInfo) {
		case "addXForce":
			
			// Each event is one push of baseVel along moveDir, e.g. baseVel 1 and moveDir (0, 1)
			// give yVel 1.
			var addvct = baseVel * moveDir;

			xVel = addvct.x;
			yVel = addvct.y;
			break;
		default:	
			break;
		}
		;
		
	}


	private void onLedgeAction (Entity entity = null)
	{
		Vector3 movingDir = moveDir;

		// Target centre: moved by half the width plus half the height along both gravity and
		// moveDir, which places it around the corner.
		Vector3 newPos = selfCollider.bounds.center + gravityDir * (selfCollider.bounds.size.x / 2 + selfCollider.bounds.size.y / 2) + movingDir * (selfCollider.bounds.size.x / 2 + selfCollider.bounds.size.y / 2);
		//求出原来中心点的位置，并朝着重力方向走过一个正方体长度，即为当前新结点
		// 得到新点离左下角的偏移量


		var offset = CustomTools.rotateVector3 (selfCollider.center, rotation * Mathf.PI / 180 + Mathf.PI * 0.5f);
		var correctVct = newPos - new Vector3 (Mathf.Round (offset.x), Mathf.Round (offset.y));

		x = correctVct.x;
		y = correctVct.y;
	
		// The face just left becomes the new floor, e.g. moving (1, 0) gives gravityDir (-1, 0).
		gravityDir = -movingDir;

		var targetToward = CustomTools.rotateVector3 (movingDir, Mathf.PI * 0.5f);
		moveDir = new Vector3 (Mathf.RoundToInt (targetToward.x), Mathf.RoundToInt (targetToward.y));

		rotation += 90 * -scaleX;
		// Rotation stays within ±360; e.g. with scaleX -1, 0 turns into 90.
		rotation = rotation % 360;


		applyTransform ();

		getterListNextFrameHorizonVec.Clear ();
		getterListNextFrameVerticalVec.Clear ();
	}

	public override void rebuildAnimationClip ()
	{
		base.rebuildAnimationClip ();

	}

	public override void handleAi (float dt)
	{
	}

	public void updateX (float val)
	{
		x = val;
	}

	public void updateY (float val)
	{
		y = val;
	}

	public override void handleAnimation (float dt)
	{
		base.handleAnimation (dt);
	}

	public override void handleMovement (float dt)
	{
		if (alive) {
			// Only the component along the surface is slowed: x on floors and ceilings, y on
			// walls.
			if (gravityDir.x == 0) {
				decelerateXVel ();
			} else if (gravityDir.y == 0) {
				
				decelerateYVel ();
			}
		}
		
		base.handleMovement (dt);
	}

	void decelerateXVel ()
	{
		float accelerationConst = 0.2f;
		// Each call takes 0.2 off the speed toward zero on the ground and 0.1 in the air, never
		// crossing zero; e.g. a speed of 1 stops after five ground calls.
		accelerationConst = airborne ? 0.1f : 0.2f;
		if (xVel > 0f) {
			xVel -= accelerationConst;
			
			if (xVel < 0f) {
				xVel = 0f;
			}
		} else if (xVel < 0f) {
			xVel += accelerationConst;
			
			if (xVel > 0f) {
				xVel = 0f;
			}
		}
	}

	void decelerateYVel ()
	{
		float accelerationConst = 0.2f;
		accelerationConst = airborne ? 0.1f : 0.2f;
		if (yVel > 0f) {
			yVel -= accelerationConst;
			
			if (yVel < 0f) {
				yVel = 0f;
			}
		} else if (yVel < 0f) {
			yVel += accelerationConst;
			
			if (yVel > 0f) {
				yVel = 0f;
			}
		}
	}
}
