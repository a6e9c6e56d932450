/*
 * Slime that walks back and forth and, when killed, collapses and later revives instead of dying.
 * die sets state 2, stops it and turns off its contact damage. When that state's animation ends,
 * doSthWhenStateEnd moves it to state 3. handleAi waits bodyTime (3 s) there before switching to
 * state 4, and the end of state 4 restores contact damage and walking in state 1.
 */
using UnityEngine;

public class EnemyUndeadSlime : Enemy
{
	public EnemyUndeadSlime ()
	{
	}

	float bodyClock;
	float bodyTime;

	float ledgeClock;
	float ledgeTime;

	public override void reset ()
	{
		currentAnimationName = "EnemyUndeadSlime";
		base.reset ();

		gravity = 1;
		airborne = false;

		damage = 1;
		isIntPos = true;

		isIgnorePlayerHitBySelf = false;
		isIgnoreThisHitByPlayer = false;
		isIgnorePlayerInteractive = true;
		isStopByCollider = true;
		state = 1;

		baseVel = 1;

		bodyClock = 0;
		bodyTime = 3;

		ledgeClock = 0;
		ledgeTime = 1f;

		onCollideLeft -= EnemyUndeadSlime_onCollideLeft;
		onCollideRight -= EnemyUndeadSlime_onCollideRight;
		onMapBorderLeft -= EnemyUndeadSlime_onCollideLeft;
		onMapBorderRight -= EnemyUndeadSlime_onCollideRight;

		onCollideLeft += EnemyUndeadSlime_onCollideLeft;
		onCollideRight += EnemyUndeadSlime_onCollideRight;
		onMapBorderLeft += EnemyUndeadSlime_onCollideLeft;
		onMapBorderRight += EnemyUndeadSlime_onCollideRight;

		onLedge -= EnemyUndeadSlime_onLedge;
		onLedge +=EnemyUndeadSlime_onLedge;

	}

	void EnemyUndeadSlime_onLedge (Entity entity = null)
	{
		ledgeClock = 0;
		scaleX *= -1;
	}

	void EnemyUndeadSlime_onCollideLeft (Entity entity = null)
	{
		scaleX *= -1;
		// Hitting a wall on the left always sends it right, whatever scaleX was; the right-side
		// handler mirrors this.
		xVel = Mathf.Abs (baseVel);
	}

	void EnemyUndeadSlime_onCollideRight (Entity entity = null)
	{
		scaleX *= -1;
		xVel = -Mathf.Abs (baseVel);
	}

	public override void handleAi (float dt)
	{
		base.handleAi (dt);
		if (isInWatchRange) {
			// ledgeClock restarts at each ledge turn, so the slime only turns toward the player
			// once 1 s has passed since its last turn.
			ledgeClock += Game.Instance.fixedTimer.dt;
			if (state == 1 && ledgeClock >= ledgeTime) {
				FaceToPlayer (32);
			}
		}

		if (state == 3) {
			bodyClock += Game.Instance.fixedTimer.dt;
			if (bodyClock >= bodyTime) {
				bodyClock = 0;
				state = 4;
			}
		}

	}

	public override void handleMovement (float dt)
	{
		base.handleMovement (dt);
		
		if (state == 1) {
			
			xVel = scaleX * baseVel;

		}

	}

	public override void die ()
	{
		// Replaces the base death entirely, so the slime is never removed here.
		state = 2;
		isIgnorePlayerHitBySelf = true;
		xVel = 0;
	}

	public override void doSthWhenStateEnd ()
	{
		base.doSthWhenStateEnd ();
		if (state == 2) {
			state = 3;
		} else if (state == 4) {
			isIgnorePlayerHitBySelf = false;
			state =1;
		}
	}

}
