/*
 * A ground enemy that wakes when it sees the player. It patrols with turns at ledges, walls and
 * map borders. When the player enters watch range, it faces them, enables contact damage and
 * enters state 2. When state 2 ends it moves at baseVel in state 3. In attack range it sets
 * isAttacking and runs states 4 and 5. The "test_rua" animation event damages the player through
 * ruaCollider, and the end of state 5 clears isAttacking. Leaving watch range returns it to state
 * 1 with contact damage off.
 */
using System;
using UnityEngine;
/// <summary>
/// EnemyHauntedChair.
/// </summary>
public class EnemyHauntedChair : Enemy
{
    /// <summary>
    /// The attack's hit area, tested only when the "test_rua" event fires.
    /// </summary>
    public UnityEngine.BoxCollider ruaCollider;
    /// <summary>
    /// True from entering state 4 until state 5 ends. While it is set, handleAi makes no decisions,
    /// so facing and state stay fixed.
    /// </summary>
    private bool isAttacking;

    public EnemyHauntedChair() : base()
    {

    }

    public override void reset()
    {
        currentAnimationName = "EnemyHauntedChair";

        base.reset();

        this.gravity = 1;
        this.airborne = false;
        this.damage = 1;
        this.isIntPos = true;
        this.isIgnorePlayerHitBySelf = true;
        this.isIgnorePlayerInteractive = true;
        this.isIgnoreThisHitByPlayer = false;


        this.state = 1;
        this.baseVel = 2;
        this.isAttacking = false;
        // Each handler is removed before being added, so repeated resets keep one subscription per
        // event.
        this.onCollideLeft -= this.EnemyHauntedChair_onLedge;
        this.onCollideRight -= this.EnemyHauntedChair_onLedge;

        this.onMapBorderLeft -= this.EnemyHauntedChair_onLedge;
        this.onMapBorderRight -= this.EnemyHauntedChair_onLedge;

        this.onLedge -= this.EnemyHauntedChair_onLedge;
        this.onCollideLeft += this.EnemyHauntedChair_onLedge;
        this.onCollideRight += this.EnemyHauntedChair_onLedge;

        this.onMapBorderLeft += this.EnemyHauntedChair_onLedge;
        this.onMapBorderRight += this.EnemyHauntedChair_onLedge;

        this.onLedge += this.EnemyHauntedChair_onLedge;
    }

    private void EnemyHauntedChair_onLedge(Entity entity = null)
    {
        this.scaleX *= -1;
        this.moveDir.x = this.scaleX;
    }

    public override void handleAi(float dt)
    {
        base.handleAi(dt);
        if (this.isAttacking)
        {
            return;
        }
        if (this.isInWatchRange)
        {
            FaceToPlayer(32, null);
            if (this.state == 1)
            {
                this.isIgnorePlayerHitBySelf = false;
                this.state = 2;
            }

            // The chair stays in state 2 until that state ends. Only then can it move or attack.
            if (this.state == 2)
            {
                return;
            }
            if (this.isInCanAttackRange)
            {
                this.isAttacking = true;
                this.state = 4;
            } else if (this.state != 3)
            {
                this.state = 3;
            }
        } else
        {
            this.isIgnorePlayerHitBySelf = true;
            this.state = 1;
        }
    }

    protected override void triggerCallback(tk2dSpriteAnimator animator, tk2dSpriteAnimationClip clip, int triggerIndex)
    {
        String trigger = clip.frames[triggerIndex].eventInfo;
        switch (trigger)
        {
            case "test_rua":
                this.TestRuaDamage();
                break;
        }
    }

    private void TestRuaDamage()
    {
        // Damage is applied only if the player overlaps ruaCollider at the moment the event fires,
        // not for the rest of the attack.
        if (this.ruaCollider.bounds.Intersects(Game.Instance.player.selfCollider.bounds))
        {
            Game.Instance.player.takeHit(this.damage, false, false, this);
        }
    }

    public override void doSthWhenStateEnd()
    {
        base.doSthWhenStateEnd();
        if (state == 2)
        {
            state = 3;
        }
        else if (state == 4)
        {
            state = 5;
        } else if (state == 5)
        {
            // State stays 5 here. The next handleAi tick moves it to 4 or 3 depending on range.
            this.isAttacking = false;
        }
    }

    public override void handleMovement(float dt)
    {
        // The base movement runs first, so the xVel chosen below takes effect on the next tick.
        // Only state 3 moves, at 2 units in the facing direction.
        base.handleMovement(dt);
        if (state == 3)
        {
            xVel = scaleX * baseVel;
        } else
        {
            xVel = 0;
        }
    }

}
