/*
 * A stationary guard that attacks with a thorn. In state 1 it shows goEye while the player is in
 * watch range and enters state 2 once the player is in attack range. The "firethorn" animation
 * event tweens goThorn's clip and height out and back. When state 2 ends, the camera shakes and
 * state 3 waits breakTimer seconds before choosing state 2 or 1. Body contact is switched off, so
 * the player is hurt only through thornCollider overlap, checked every AI tick.
 */
using System;
using UnityEngine;

/// <summary>
/// EnemyGuarder.
/// </summary>
public class EnemyGuarder : Enemy
{
    public GameObject goEye;
    /// <summary>
    /// Seconds spent in cooldown state 3.
    /// </summary>
    public float breakTime;
    /// <summary>
    /// Length of the cooldown, set to 1 s by reset.
    /// </summary>
    public float breakTimer;
    public tk2dClippedSprite goThorn;
    public BoxCollider thornCollider;

    public EnemyGuarder() : base()
    {

    }

    public override void reset()
    {
        currentAnimationName = "EnemyGuarder";

        base.reset();

        this.gravity = 0;
        this.isIgnorePlayerHitBySelf = true;
        this.isIgnorePlayerInteractive = true;
        this.isIgnoreThisHitByPlayer = false;
        this.airborne = false;
        this.state = 1;
        this.damage = 1;
        this.dieAnimationIndex = -1;
        this.breakTime = 0;
        this.breakTimer = 1f;
        this.scaleX = 1;
        this.goEye.SetActive(false);
        particleType = FXParticleTypes.STEEL;
    }

    public override void handleAi(float dt)
    {
        base.handleAi(dt);
        // The eye is hidden unless the current tick turns it on, so it disappears in states 2 and
        // 3 and once the player is in attack range.
        bool isShowEye = false;
        if (state == 1)
        {
            if (this.isInWatchRange)
            {
                isShowEye = true;
            }

            if (this.isInCanAttackRange)
            {
                isShowEye = false;
                state = 2;
            }
        }

        else if (state == 3)
        {
            breakTime += Game.Instance.fixedTimer.dt;
            if (breakTime >= breakTimer)
            {
                breakTime = 0;
                if (isInCanAttackRange)
                {
                    state = 2;
                }
                else
                {
                    state = 1;
                }
            }
        }
        goEye.SetActive(isShowEye);
        // The thorn check runs in every state, so the player is hurt whenever they overlap
        // thornCollider while the guard is active, not only during the thorn animation.
        if (this.gameObject.activeSelf)
        {
            if (this.thornCollider.bounds.Intersects(Game.Instance.player.selfCollider.bounds))
            {
                if (Game.Instance.player.alive && !Game.Instance.player.hit)
                {
                    if (soundOnHurtPlayer != String.Empty)
                    {
                        AudioManager.Instance.PlaySound(soundOnHurtPlayer, this.gameObject);
                    }
                }
                // Unlike body damage, this passes the guard's flat damage value.
                Game.Instance.player.takeHit(this.damage, false, false, this);
            }
        }
    }

    protected override void triggerCallback(tk2dSpriteAnimator animator, tk2dSpriteAnimationClip clip, int triggerIndex)
    {
        String trigger = clip.frames[triggerIndex].eventInfo;
        switch (trigger)
        {
            case "firethorn":
                this.FireThorn();
                break;
        }
    }

    private void FireThorn()
    {
        // Tweens the clip value from 1 to 0 over 0.3 s, which shows the thorn. OnFireComplete then
        // retracts it.
        LeanTween.value(goThorn.gameObject, this.updateClipY, 1, 0, 0.3f).setEase(LeanTweenType.easeInOutExpo).setEase(LeanTweenType.easeInOutExpo).setOnComplete(this.OnFireComplete);
    }

    private void updateClipY(float val)
    {
        goThorn.ClipRect = new Rect(0, val, 1, 1);
        // posY = (1 - val) × 16, so the thorn sits at 0 when fully clipped (val 1) and at 16 when
        // fully shown (val 0). Halfway, at val 0.5, it is at 8.
        float posY = ((val - 1) / (-1)) * 16;
        goThorn.gameObject.transform.localPosition = new Vector3(goThorn.transform.localPosition.x, posY, 0);
    }

    private void OnFireComplete()
    {
        // Retracts the thorn after a 0.3 s hold, taking 0.4 s to return to fully clipped.
        LeanTween.value(goThorn.gameObject, this.updateClipY, 0, 1, 0.4f).setDelay(0.3f);
    }

    public override void doSthWhenStateEnd()
    {
        if (state == 2)
        {
            Game.Instance.camView.screenShake(4f, 0.6f);
            // breakTime is cleared here so the state-3 cooldown always runs its full length.
            breakTime = 0;
            state = 3;
        }
    }

    public override void abs_afterDie()
    {
        base.abs_afterDie();
    }

    public override bool takeHit(int damage, bool isCritical = false, bool ignoreText = false, Entity damageFrom = null)
    {
        // Hits with no source entity are refused and report false, so only attributed damage
        // reaches the base implementation.
        if (damageFrom == null)
        {
            return false;
        }
        return base.takeHit(damage, isCritical, ignoreText, damageFrom);
    }
}
