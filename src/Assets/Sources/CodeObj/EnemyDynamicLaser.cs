/*
 * A laser that can hit the player, ignores player hits and colliders, and follows its parent's
 * position. After reset it stretches scaleY from 1 to 10 over 0.1 seconds. It then lives five
 * seconds, counted with the fixed timer's dt. On expiry it notifies a BossSkeletalMage parent and
 * dies, and abs_afterDie hides it by zeroing alpha.
 */
using UnityEngine;

public class EnemyDynamicLaser : Enemy {

    float liveClock = 0;
    float liveTimer;

    public EnemyDynamicLaser()	: base()
	{
		
	}

    public override void reset()
    {
        currentAnimationName = "SingleFrame";

        base.reset();

        state = EntityState.IDLE;
        gravity = 0;
        airborne = true;

        damage = 1;

        isIntPos = true;

        isSingleFrame = true; 
        singleSpriteName = "projectile_laser_2";


        isIgnorePlayerHitBySelf = false;

        isIgnoreThisHitByPlayer = true;
        isIgnorePlayerInteractive = true;

        isStopByCollider = false;

        liveClock = 0;
        liveTimer = 5f;

        scaleY = 1;

        dieAnimationIndex = -1;

        alpha = 1;

        // Cancelling tweens on this object stops any earlier stretch before after_reset starts a
        // new one.
        LeanTween.cancel(this.gameObject);
    }

    public override void after_reset()
    {
        base.after_reset();

        LeanTween.value(this.gameObject, UpdateScaleY, 1f, 10f, 0.1f);
    }

    void UpdateScaleY(float val)
    {
        scaleY = val;
    }

    public override void handleAi(float dt)
    {
        base.handleAi(dt);

        // Counts the fixed timer's dt rather than the dt argument.
        liveClock += Game.Instance.fixedTimer.dt;

        if (liveClock >= liveTimer)
        {
            liveClock = 0;
            if (parent != null && parent is BossSkeletalMage)
            {
                (parent as BossSkeletalMage).OnStaticLaserEnd();
            }
            die();
        }
    }

    public override void abs_afterDie()
    {
        base.abs_afterDie();
        alpha = 0;
    }

    /// <summary>
    /// Replaces movement outright: without a parent the laser stays put, and base movement never
    /// runs.
    /// </summary>
    public override void handleMovement(float dt)
    {
        if (parent != null)
        {
            x = parent.x;
            y = parent.y;
        }
    }
}
