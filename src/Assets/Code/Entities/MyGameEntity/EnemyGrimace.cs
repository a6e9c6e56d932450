/*
 * A flying enemy that drifts diagonally and bounces off colliders and map borders. reset wires
 * each side's collision and border events to a handler that forces the sign of the matching
 * velocity component. after_reset picks a random diagonal start direction, and testEnemyWatchRange
 * steers it toward the player at unit speed while the player is in watch range. Every stateTime
 * seconds, handleAi picks state 1 or 2. A change goes through transition state 3 and is applied
 * when that state ends. Only in state 2 can it hurt or be hurt.
 */
using System;
using UnityEngine;

/// <summary>
/// EnemyGrimace.
/// </summary>
public class EnemyGrimace : Enemy
{
    /// <summary>
    /// Seconds since the last state roll or transition end.
    /// </summary>
    private float stateClock;
    private float stateTime;
    /// <summary>
    /// The state to apply when transition state 3 ends.
    /// </summary>
    private int nextState;

    public EnemyGrimace() : base()
    {

    }

    public override void reset()
    {
        currentAnimationName = "EnemyGrimace";
        base.reset();
        this.state = 1;
        this.gravity = 0;
        this.airborne = true;
        this.damage = 1;
        this.isIntPos = false;
        this.isIgnorePlayerHitBySelf = false;
        this.isIgnorePlayerInteractive = true;
        this.isIgnoreThisHitByPlayer = false;

        // Each handler is removed before being added, so repeated resets keep one subscription per
        // event.
        this.onCollideDown -= this.ZhangYuGuai_onCollideDown;
        this.onCollideUp -= this.ZhangYuGuai_onCollideUp;
        this.onCollideLeft -= this.ZhangYuGuai_onCollideLeft;
        this.onCollideRight -= this.ZhangYuGuai_onCollideRight;

        this.onMapBorderDown -= this.ZhangYuGuai_onCollideDown;
        this.onMapBorderUp -= this.ZhangYuGuai_onCollideUp;
        this.onMapBorderLeft -= this.ZhangYuGuai_onCollideLeft;
        this.onMapBorderRight -= this.ZhangYuGuai_onCollideRight;

        this.onCollideDown += this.ZhangYuGuai_onCollideDown;
        this.onCollideUp += this.ZhangYuGuai_onCollideUp;
        this.onCollideLeft += this.ZhangYuGuai_onCollideLeft;
        this.onCollideRight += this.ZhangYuGuai_onCollideRight;

        this.onMapBorderDown += this.ZhangYuGuai_onCollideDown;
        this.onMapBorderUp += this.ZhangYuGuai_onCollideUp;
        this.onMapBorderLeft += this.ZhangYuGuai_onCollideLeft;
        this.onMapBorderRight += this.ZhangYuGuai_onCollideRight;

        this.isStopByCollider = false;
        this.stateClock = 0;
        this.stateTime = 1.5f;
        this.dieAnimationIndex = 4;
    }

    private void ZhangYuGuai_onCollideDown(Entity entity = null)
    {
        // Forcing the sign rather than negating means repeated contact with the same surface
        // cannot turn the ghost back into it. Here yVel becomes non-negative after touching
        // something below.
        this.yVel = System.Math.Abs(this.yVel);
    }
    private void ZhangYuGuai_onCollideUp(Entity entity = null)
    {
        this.yVel = -System.Math.Abs(this.yVel);
    }
    private void ZhangYuGuai_onCollideLeft(Entity entity = null)
    {
        this.xVel = System.Math.Abs(this.xVel);
    }
    private void ZhangYuGuai_onCollideRight(Entity entity = null)
    {
        this.xVel = -System.Math.Abs(this.xVel);
    }

    public override void after_reset()
    {
        base.after_reset();
        // The four angles are odd multiples of π/4. Rotating (0, 1) by any of them gives a unit
        // vector on a diagonal, so both velocity components start at about ±0.707.
        float[] rotateVals = {(float)(Math.PI / 4), (float)(Math.PI * 3 / 4), (float)(Math.PI * 5 / 4), (float)(Math.PI * 7 / 4)};
        Vector3 dirVec = CustomTools.rotateVector3(new Vector3(0, 1), rotateVals[CustomTools.RandomRange(0, 3)]);
        this.xVel = dirVec.x;
        this.yVel = dirVec.y;
    }

    public override void testEnemyWatchRange()
    {
        base.testEnemyWatchRange();
        if (isInWatchRange)
        {
            // Overrides the drift with a unit-length vector toward the player. Wall bounces then
            // act on this new velocity.
            Vector3 targetDir = (Game.Instance.player.transform.position - this.transform.position).normalized;
            this.xVel = targetDir.x * 1f;
            this.yVel = targetDir.y * 1f;
        }
    }

    public override void handleAi(float dt)
    {
        base.handleAi(dt);
        stateClock += Game.Instance.fixedTimer.dt;
        if (this.stateClock >= this.stateTime)
        {
            stateClock = 0;
            var ranNum = CustomTools.RandomRange(1, 2);
            // A roll equal to the current state changes nothing and simply starts another
            // stateClock period.
            if (ranNum != state)
            {
                state = 3;
                this.nextState = ranNum;
            }
        }
        // Contact damage and the ability to be hit are switched together. Both are off in states 1
        // and 3.
        if (state == 2)
        {
            this.isIgnorePlayerHitBySelf = false;
            this.isIgnoreThisHitByPlayer = false;
        } else
        {
            this.isIgnorePlayerHitBySelf = true;
            this.isIgnoreThisHitByPlayer = true;
        }
    }

    public override void doSthWhenStateEnd()
    {
        if (state == 3)
        {
            state = this.nextState;
            // The clock restarts when the transition finishes, so the new state lasts a full
            // stateTime.
            stateClock = 0;
        }
    }
}
