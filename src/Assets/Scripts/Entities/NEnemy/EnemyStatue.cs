/*
 * Statue that slides back and forth along one axis between two bounds taken from its config; most
 * hits only freeze it instead of damaging it. reset parses a speed, a distance in tiles and a
 * first direction for each axis. resetParamWithConfig turns these into minPos, maxPos and the
 * starting velocities, so it relies on those values already being set. handleMovement reverses
 * velocity outside the bounds, takeHit pauses movement for 2 s through TimemachineMng, and
 * handleAi mirrors the pause as state 2.
 */
using System;
using UnityEngine;

public class EnemyStatue : Enemy
{

	[NonSerialized]
	public float startValue;
	[NonSerialized]
	public float endValue;
	[NonSerialized]
	public int dir;
	[NonSerialized]
	public bool isHit;

	public int firstDirY;
	public float yDistanceMaxGridNum;
	public float ySpeed;

	public int firstDirX;
	public float xDistanceMaxGridNum;
	public float xSpeed;

	public Vector3 minPos;
	public Vector3 maxPos;


	public System.DateTime hitDateTime = new System.DateTime ();
	public bool isStart = false;
	private bool isPause = false;

	private float lastXVel;
	private float lastYVel;

	public EnemyStatue ()
	{
	}


	public override void reset ()
	{
		currentAnimationName = "EnemyStatue";
		
		base.reset ();

		baseVel = 1;


		if (paramConfig != null) {
			xSpeed = NHelper.ParseFloat (paramConfig.stringParamArr [0]);
			// Distance is in pixels: tiles times tile width, e.g. 4 × 16 = 64.
			xDistanceMaxGridNum = NHelper.ParseFloat (paramConfig.stringParamArr [1]) * Game.Instance.map.tileW;
			firstDirX = NHelper.ParseInt (paramConfig.stringParamArr [2]);

			ySpeed = NHelper.ParseFloat (paramConfig.stringParamArr [3]);
			yDistanceMaxGridNum = NHelper.ParseFloat (paramConfig.stringParamArr [4]) * Game.Instance.map.tileH;
			firstDirY = NHelper.ParseInt (paramConfig.stringParamArr [5]);
		}


		gravity = 0;
		airborne = true;
		state = 1;
		isTestTile = false;

		damage = 5;
		isIntPos = false;
	}


	public override void rebuildAnimationClip ()
	{
		base.rebuildAnimationClip ();

	}

	public override void handleAi (float dt)
	{
		if (isPause) {
			state = 2;
		} else {
			state = 1;
		}
	}

	public void updateX (float val)
	{
		x = val;
	}

	public void updateY (float val)
	{
		y = val;
	}

	public override bool takeHit (int damage, bool isCritical = false, bool ignoreText = false, Entity damageFrom = null)
	{
		// Only a ProjectilePlayerHammerRect deals real damage. Other hits go through with 0 damage
		// and return false.
		if (damageFrom is ProjectilePlayerHammerRect) {
			return base.takeHit (damage, isCritical, ignoreText, damageFrom);
		}
		
		base.takeHit (0, false, ignoreText, damageFrom);
		// A pause that is already running is not extended; continueMove clears the flag 2 s after
		// the hit that started it.
		if (!isHit && !isPause) {
			isPause = true;
			TimemachineMng.Instance.pushTimeMachine (2f, continueMove);
		}
		

		return false;
	}

	 void continueMove ()
	{
		isPause = false;
	}




	public override void handleMovement (float dt)
	{
		if (isPause) {
			return;
		}
		base.handleMovement (dt);
		// The x axis takes precedence: with both speeds set, only the x bounds are checked.
		if (xSpeed != 0) {
			if (x < minPos.x || x > maxPos.x) {
				xVel *= -1;
			}
		} else if (ySpeed != 0) {
			if (y < minPos.y || y > maxPos.y) {
				yVel *= -1;
			}
		}
	}

	public override void resetParamWithConfig ()
	{
		base.resetParamWithConfig ();

		var originPos = gameObject.transform.position;
		// Far end of the path. For example, distance 64 and firstDirX -1 put it 64 left of the
		// start, so it becomes minPos and the start becomes maxPos.
		var resultPos = gameObject.transform.position + new Vector3 (xDistanceMaxGridNum * firstDirX, yDistanceMaxGridNum * firstDirY);


		if (xSpeed != 0) {
			if (originPos.x < resultPos.x) {
				minPos = originPos;
				maxPos = resultPos;
			} else {
				minPos = resultPos;
				maxPos = originPos;
			}
		} else if (ySpeed != 0) {
			if (originPos.y < resultPos.y) {
				minPos = originPos;
				maxPos = resultPos;
			} else {
				minPos = resultPos;
				maxPos = originPos;
			}
		}

		xVel = xSpeed * firstDirX;
		yVel = ySpeed * firstDirY;
	}
}
