/*
 * A single-frame ground enemy that deals no damage and ignores hits in both directions between it
 * and the player. reset sets gravity and speed and hooks Entity_onLedge so reaching a ledge flips
 * its facing. An animation trigger named addXForce sets xVel to baseVel in the facing direction.
 * While alive, handleMovement then reduces that speed by a fixed step each tick before the base
 * movement runs, so motion comes as pushes that die away.
 */
using UnityEngine;

public class EnemyBossFireSkullStone : Enemy {

    public EnemyBossFireSkullStone()	: base()
	{
		
	}

    public override void reset()
    {
        currentAnimationName = "SingleFrame";
        isSingleFrame = true;
        singleSpriteName = "EnemyFireSkullStone";

        base.reset();
        gravity = 1f;
        airborne = false;
        baseVel = 1;
        // Removing before adding keeps repeated resets from subscribing the handler more than
        // once.
        onLedge -= Entity_onLedge;
        onLedge += Entity_onLedge;
        isIgnorePlayerHitBySelf = true;
        isIgnorePlayerHitByWeapon = true; 
        isIgnoreThisHitByPlayer = true;


		damage = 0;

        isIntPos = true;

        dieAnimationIndex = -1;

        currentAnimation.AnimationEventTriggered = triggerCallback;
    }

    /// <summary>
    /// Reverses facing and mirrors it into moveDir.x, so the next addXForce push goes the other
    /// way; scaleX 1 becomes -1.
    /// </summary>
    public void Entity_onLedge(Entity entity = null)
    {
        scaleX *= -1;
        moveDir.x = scaleX;
    }

    protected override void triggerCallback(tk2dSpriteAnimator animator, tk2dSpriteAnimationClip clip, int triggerIndex)
    {
        string eventInfo = clip.frames[triggerIndex].eventInfo;
        switch (eventInfo)
        {
            case "addXForce":
                xVel = baseVel * scaleX;
                break;
            default:
                break;
        }
    }

    void TallBird_onLedgeCollideRight(Entity entity = null)
    {
        scaleX = -1;
    }

    void TallBird_onLedgeCollideLeft(Entity entity = null)
    {
        scaleX *= -1;
    }

    #region override functions

    public override void rebuildAnimationClip()
    {
        base.rebuildAnimationClip();
    }

    public override void handleAi(float dt)
    {
    }	

    public void updateX(float val)
    {
        x = val;
    }

    public void updateY(float val)
    {
        y = val;
    }

    public override void handleAnimation(float dt)
    {
        base.handleAnimation(dt);
    }

    public override void handleMovement(float dt)
    {
        // Friction applies only while alive; a dead one keeps whatever x velocity it had.
        if (alive)
        {
            decelerateXVel();
        }
        base.handleMovement(dt);  
    }

    #endregion

    /// <summary>
    /// Moves xVel toward zero by 0.1 when airborne or 0.2 on the ground, clamping so it never
    /// crosses zero: on the ground 0.15 becomes -0.05, then is clamped to 0.
    /// </summary>
    void decelerateXVel()
    {
        float deacc = 0.2f;
        if (airborne)
        {
            deacc = 0.1f;
        }
        else
        {
            deacc = 0.2f;
        }

        if (xVel > 0)
        {
            xVel -= deacc;
            if (xVel < 0)
            {
                xVel = 0;
            }
        }
        else if (xVel < 0)
        {
            xVel += deacc;
            if (xVel > 0)
            {
                xVel = 0;
            }
        }
        else
        {
        }
    }
}
