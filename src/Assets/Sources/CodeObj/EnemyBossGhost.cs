/*
 * A floating boss with no gravity that checkCanDestroy never lets be destroyed, and that outside
 * code moves with tweens. moveTo fades it in from alpha 0 to 1 over half a second while gliding it
 * to a target over two seconds on an ease-out curve, then runs the caller's callback. alphaTo
 * fades between any two alpha values, and spread fades it out over 0.3 seconds and then
 * deactivates its GameObject. All tweens are bound to this GameObject and write through the
 * private updatePos and updateAlpha setters. Every animation tick it turns toward the player.
 */
using UnityEngine;
using System;

public class EnemyBossGhost : Enemy {

    Action afterFenshen;

    public EnemyBossGhost()	: base()
	{
		
	}

    public override void reset()
    {
        currentAnimationName = "BossGhost";
        base.reset();
        gravity = 0;
        airborne = true;
        state = EntityState.WALK;

        isTestTile = false;
        damage = 1; 

        isIntPos = false;
        isIgnorePlayerHitBySelf = true;
        isIgnoreThisHitByPlayer = true;

        dieAnimationIndex = 1;

        currentAnimation.AnimationEventTriggered = triggerCallback;
    }

    /// <summary>
    /// Returning false for every damage source keeps hits from destroying the ghost.
    /// </summary>
    public override bool checkCanDestroy(Entity damageFrom = null)
    {
        return false;
    }

    #region Main logic
    private void updatePos(Vector3 vec)
    {
        x = vec.x;
        y = vec.y;
    }
    #endregion

    void TallBird_onLedgeCollideRight(Entity entity = null)
    {
        scaleX = -1;
    }

    void TallBird_onLedgeCollideLeft(Entity entity = null)
    {
        scaleX = 1;
    }

    #region override functions

    public override void rebuildAnimationClip()
    {
        base.rebuildAnimationClip();

    }

    public override void handleAi(float dt)
    {
        base.handleAi(dt);
	}	

    void updateRotate(float val)
	{
		rotation = val;
	}
    public override void abs_afterDie()
    {
        base.abs_afterDie();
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
        // Facing is refreshed after the base animation step, on every tick.
        FaceToPlayer(32);
    }

    public override void handleMovement(float dt)
    {
        base.handleMovement(dt);
    }

    #endregion

    #region Event handling

    public void moveTo(Vector3 targetPos, Action afterTrace)
    {
        alphaTo(0,1, null);

        // Starts from the current (x, y) with z at 0; easeOutQuad slows it as it nears targetPos,
        // and afterTrace runs when the two-second glide ends, while the half-second fade runs
        // alongside.
        LeanTween.value(gameObject, updatePos, new Vector3(x,y), targetPos, 2f)
             .setOnComplete(afterTrace)
             .setEase(LeanTweenType.easeOutQuad);
    }

    public void alphaTo(float alphaFrom, float alphaTo, Action afterAlpha)
    {
        LeanTween.value(gameObject, updateAlpha, alphaFrom, alphaTo, 0.5f)
            .setOnComplete(afterAlpha);
    }

    /// <summary>
    /// Fades from full to zero alpha; only once that finishes are forceActiveIndex set to 2 and the
    /// GameObject deactivated.
    /// </summary>
    public void spread(Vector3 vec)
    {
        LeanTween.value(gameObject, updateAlpha, 1, 0, 0.3f)
            .setOnComplete(() =>
            {
                this.forceActiveIndex = 2;
                this.gameObject.SetActive(false);
            });
    }

    private void updateAlpha(float val)
    {
        alpha = val;
    }
    #endregion
}
