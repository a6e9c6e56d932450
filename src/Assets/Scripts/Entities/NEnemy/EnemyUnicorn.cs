/*
 * Unicorn enemy that patrols, leaps at the player when in attack range, and rests after landing.
 * handleAi runs three states: 1 patrols at maxVel, 2 is the airborne leap and ends in a rest on
 * landing, and 3 rests for 0.5 s, then leaps again if the player is still in range or patrols
 * otherwise. Ledges, walls and map borders flip its facing and cancel a leap. TweenRoute moves it
 * along an arc from t1 to t2 and rests at the end.
 */
using System;
using UnityEngine;

public class EnemyUnicorn : Enemy
{

	public float breakTime = 0;
	public float breakTimer = 0.5f;

	public Vector3 t1;
	public Vector3 t2;
	public Vector3 t3;
	/// <summary>
	/// Offsets added to the arc centre: height for spans of 48 or more, low for shorter ones.
	/// </summary>
	Vector3 height = new Vector3 (0, -10, 0), low = new Vector3 (0, 0, 0);
	private Vector3 currentAngle;
	float addTime = 0.03f;
	float journeyTime = 0;
	int paramDirect = 1;
	bool needShake;

	public EnemyUnicorn ()
	{
	}

	public override void reset ()
	{
		currentAnimationName = "EnemyUnicorn";
		
		base.reset ();
		gravity = 1;
		isIgnorePlayerHitBySelf = false;
		isIgnoreThisHitByPlayer = false;
		isIgnorePlayerInteractive = true;
		weight = 0;
		airborne = false;
		state = 1;

		damage = 1;
		breakTime = 0;
		breakTimer = 0.5f;
		moveDir.x = scaleX = 1;
		maxVel = 1;

		onLedge -= Entity_onLedge;
		onCollideLeft -= Entity_onLedge;
		onCollideRight -= Entity_onLedge;
		onMapBorderLeft -= Entity_onLedge;
		onMapBorderRight -= Entity_onLedge;

		onLedge += Entity_onLedge;
		onCollideLeft += Entity_onLedge;
		onCollideRight += Entity_onLedge;
		onMapBorderLeft += Entity_onLedge;
		onMapBorderRight += Entity_onLedge;

		isTestTile = true;
		journeyTime = 0;
	}

	public override void handleAi (float dt)
	{
		base.handleAi (dt);
		if (state == 1) {
			xVel = maxVel * moveDir.x;
			if (isInCanAttackRange) {
				TurnToAttackState ();
			}
		} else if (state == 2 && !airborne) {
			TurnToBreakState ();
		} else if (state == 3) {
			xVel = 0;
			rotation = 0;
			breakTime += Game.Instance.fixedTimer.dt;
			if (breakTime >= breakTimer) {
				breakTime = 0;
				if (isInCanAttackRange) {
					TurnToAttackState ();
				}  else {
					state = 1;
				}
			}

		}

	}

	public override void handleMovement (float dt)
	{
		base.handleMovement (dt);
	}


	void TurnToAttackState ()
	{
		xVel = 0;

		// Faces the player first, so the xVel set below points at them.
		FaceToPlayer (0, Game.Instance.player);
		state = 2;
		xVel = maxVel * scaleX;
		yVel = 7;

		currentSprite.transform.localRotation = Quaternion.Euler (0, 0, -45);
		journeyTime = 0;
	}

	void TurnToBreakState ()
	{
		xVel = 0;
		yVel = 0;
		state = 3;
		currentSprite.transform.localRotation = Quaternion.Euler (0, 0, 0);
	}


	void ShakeForBreak ()
	{
		this.transform.eulerAngles += new Vector3 (0, 0, 5 * paramDirect);
		paramDirect *= -1;
	}

	void TurnToNextState ()
	{
		TurnToBreakState ();
	}

	void Update ()
	{
	}

	void TweenRoute ()
	{
		// The arc is a Slerp of both ends about the midpoint; for long spans the centre is moved
		// 10 down, which changes the curve.
		Vector3 center = (t1 + t2) * 0.5F;
		if (Vector3.Distance (t1, t2) < 48) {
			center += low;
			addTime = 0.05f;
		} else {
			center += height;
			addTime = 0.04f;
		}
	
		Vector3 riteNow = t1 - center;		
		Vector3 toGo = t2 - center;
		Vector3 lastOne = new Vector3 (this.transform.position.x, this.transform.position.y, 0);

		// Each call advances 0.04 or 0.05 of the path, so about 25 or 20 calls reach t2, and the
		// clamp holds at 1.
		journeyTime += addTime;
		journeyTime = Mathf.Min (journeyTime, 1F);
		t3 = Vector3.Slerp (riteNow, toGo, journeyTime);
		t3 += center;
		this.transform.position = new Vector3 (t3.x, t3.y, 0);
		x = t3.x;
		y = t3.y;
		// Steps with no change in x or y are skipped, which also avoids a division by zero.
		if (t3.x != lastOne.x && t3.y != lastOne.y) {
			currentAngle.z = Mathf.Atan ((t3.y - lastOne.y) / (t3.x - lastOne.x)) * 180 / 3.1415926f;
			this.transform.eulerAngles = currentAngle;
		}
	
		// Being within 0.2 of t2 on both axes counts as arrival.
		if (Mathf.Abs (t3.x - t2.x) <= 0.2f && Mathf.Abs (t3.y - t2.y) <= 0.2f) {
			TurnToNextState ();
		}
	}

	public override void applyTransform ()
	{
		base.applyTransform ();
	}

	public void Entity_onLedge (Entity entity = null)
	{
		scaleX *= -1;
		moveDir.x = scaleX;

		if (state == 2) {
			state = 1;
		}
	}


	public override void testEnemyWatchRange ()
	{
		var xdistance = x - Game.Instance.player.x;
		var ydistance = y - Game.Instance.player.y;
		
		xdistance = System.Math.Abs (xdistance);
		ydistance = System.Math.Abs (ydistance);
		// watchCollider's size serves as the largest allowed x and y distance. For example, with
		// size (100, 40), a player 90 away but 50 above is out of range.
		if (xdistance < watchCollider.size.x) {
			if (ydistance < watchCollider.size.y) {
				isInWatchRange = true;
			} else {
				isInWatchRange = false;
			}
		} else {
			isInWatchRange = false;
		}
	}
}
