/*
 * A stationary solid gear that, when something enters it, spawns a floating tip balloon carrying a
 * configured good id and tip type. It then waits ten seconds before it can spawn another. reset()
 * sets its sprite, physics and tile flags, hooks the entry handler and reads both values from
 * paramConfig. The entry handler and the waitTime coroutine share the isCanEmitBalloon flag as a
 * cooldown gate.
 */
using UnityEngine;
using System.Collections;
using com.dg.pvz;

public class BalloonZoom : SimpleGear
{
    public int needGoodId = -1;
    public string skillTipType = string.Empty;
    private bool isCanEmitBalloon = true;

    public BalloonZoom()
    {

    }

    public override void reset()
    {
        currentAnimationName = "SingleFrame";
        singleSpriteName = "GearMirror 1";
        isSingleFrame = true;

        base.reset();

        baseVel = 0;
        gravity = 0;
        airborne = true;
        weight = int.MaxValue;

        alpha = 0.0f;

        state = 1;

        health = 2;
        maxHealth = 2;
        damage = 1;
        isIgnorePlayerHitBySelf = true;

        isTestGearTile = false;
        isTestTile = false;
        isTestPlayerTile = false;

        // Gravity and tile testing are set again after the block above, so gravity 1 and tile
        // testing on are the values that hold.
        gravity = 1.0f;
        isTestTile = true;
        isIntPos = true;

        state = 1;
        currentAnimation.AnimationEventTriggered = this.triggerCallback;

        currentTileType = CTileType.Solid;
        isIgnoreThisHitByPlayer = true;

        particleType = FXParticleTypes.STONE;

        // Removing before adding keeps a single subscription even when reset runs more than once
        // on the same object.
        onIn -= this.BalloonZoom_onIn;
        onIn += this.BalloonZoom_onIn;
        if (paramConfig != null)
        {
            // Element 0 is parsed as the good id and element 1 is taken as the tip type; without
            // paramConfig both keep their field values.
            this.needGoodId = NHelper.ParseInt(paramConfig.stringParamArr[0]);
            this.skillTipType = paramConfig.stringParamArr[1];
        }
    }

    private void BalloonZoom_onOut(Entity entity = null)
    {
    }

    private void BalloonZoom_onIn(Entity entity = null)
    {
        if (isCanEmitBalloon)
        {
            // The flag is cleared before spawning, so entries during the cooldown do nothing.
            this.isCanEmitBalloon = false;
            Game.Instance.fxManager.createTipBaloon(-1, this.needGoodId, this.skillTipType).yVel = 1;

            StartCoroutine(this.waitTime());
        }
    }

    private IEnumerator waitTime() 
    {
        // Only after ten seconds does the gate reopen, which limits spawning to one balloon per
        // ten-second window.
        yield return new WaitForSeconds(10f);
        
        isCanEmitBalloon = true;
    }

    public override void rebuildAnimationClip()
    {
        base.rebuildAnimationClip();
    }

    public override void handleAi(float dt)
    {
    }

    public override void handleAnimation(float dt)
    {
        base.handleAnimation(dt);
    }

    public override void handleMovement(float dt)
    {
        base.handleMovement(dt);
    }
}
