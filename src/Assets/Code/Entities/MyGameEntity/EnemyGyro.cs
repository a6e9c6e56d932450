/*
 * A flying enemy with integer positions that chases the player and throws two hand projectiles. In
 * state 1 it flies at speed 2 toward the player while in watch range and hovers otherwise. In
 * attack range it stops and enters state 2, whose "fire_hand" animation event spawns one hand to
 * each side. GyroHandDie counts hands that end; after two it enters state 4, and when state 4 ends
 * it returns to state 1. fireHand and handDie are the state shared across this cycle.
 */
using System;
using UnityEngine;

/// <summary>
/// EnemyGyro.
/// </summary>
public class EnemyGyro : Enemy
{
    /// <summary>
    /// Set when a pair of hands is launched and cleared on entering state 2. It limits each attack
    /// to one pair even if the event fires again.
    /// </summary>
    private bool fireHand;
    /// <summary>
    /// Count of hands reported through GyroHandDie for the current pair.
    /// </summary>
    private int handDie;

    public EnemyGyro() : base()
    {

    }

    public override void reset()
    {
        currentAnimationName = "EnemyGyro";

        base.reset();

        this.state = 1;
        this.gravity = 0;
        this.airborne = true;
        this.damage = 1;
        this.isIntPos = true;
        this.isIgnorePlayerHitBySelf = false;
        this.isIgnorePlayerInteractive = true;
        this.isIgnoreThisHitByPlayer = false;
        this.isStopByCollider = false;
        this.dieAnimationIndex = 3;
        this.fireHand = false;
        this.handDie = 0;
        this.startOffsetX = -4;
        this.startOffsetY = 4;
    }

    public override void handleAi(float dt)
    {
        base.handleAi(dt);
        if (state == 1)
        {
            if (this.isInWatchRange)
            {
                if (isInCanAttackRange)
                {
                    this.fireHand = false;
                    state = 2;
                    this.StopMoveVel();
                } else
                {
                    // The direction is normalized and then scaled, so the chase speed is 2 on any
                    // heading.
                    Vector3 targetDir = (Game.Instance.player.transform.position - this.transform.position).normalized * 2f;
                    this.xVel = targetDir.x;
                    this.yVel = targetDir.y;
                }
            } else
            {
                this.StopMoveVel();
            }
        }
    }

    private void StopMoveVel()
    {
        this.xVel = this.yVel = 0;
    }

    protected override void triggerCallback(tk2dSpriteAnimator animator, tk2dSpriteAnimationClip clip, int triggerIndex)
    {
        String trigger = clip.frames[triggerIndex].eventInfo;
        switch (trigger)
        {
            case "fire_hand":
                this.FireGyroHand();
                break;
        }
    }

    private void FireGyroHand()
    {
        if (fireHand)
        {
            return;
        }
        this.handDie = 0;
        fireHand = true;
        ProjectileGyroHand hand1 = Game.Instance.fxManager.emitNewSimpleProjectileByT<ProjectileGyroHand>(this, false);
        hand1.moveDir.x = -1;
        // Each hand starts 10 units to its own side at the gyro's height. For example, at x = 50
        // the hands start at 40 and 60.
        hand1.config.forcePos = new Vector2(this.x + hand1.moveDir.x * 10, this.y);
        hand1.ReadyToShoot();

        ProjectileGyroHand hand2 = Game.Instance.fxManager.emitNewSimpleProjectileByT<ProjectileGyroHand>(this, false);
        hand2.moveDir.x = 1;
        hand2.config.forcePos = new Vector2(this.x + hand2.moveDir.x * 10, this.y);
        hand2.ReadyToShoot();
    }

    /// <summary>
    /// Every call counts one hand. The second call for a pair moves the gyro to state 4, which ends
    /// the attack.
    /// </summary>
    public void GyroHandDie()
    {
        this.handDie++;
        if (this.handDie >= 2)
        {
            this.state = 4;
        }
    }

    public override void doSthWhenStateEnd()
    {
        base.doSthWhenStateEnd();
        if (state == 4)
        {
            state = 1;
        }
    }
}
