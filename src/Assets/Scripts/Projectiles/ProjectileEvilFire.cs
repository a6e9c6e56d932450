/*
 * Fire projectile that can be held back before it acts. DelayShoot hides it, and until the delay
 * has passed on the fixed timer, all base frame work is skipped. After that it becomes visible and
 * behaves as a 3 second fire that dies when its animation ends.
 */
using UnityEngine;

public class ProjectileEvilFire : SimpleProjectile
{
    private bool isDelaying;
    private float delayClock;
    private float delayTime;
    public ProjectileEvilFire()
    {
    }

    public override void abs_resetProjectileConfig()
    {
        config = new SimpleProjectileConfig();
        config.aniName = "fire04";
        config.testWall = true;
        config.collisionDie = false;
        config.interval = 1;
        config.damageValue = 1f;
        config.duration = 3f;
        config.isPlayer = false;
        config.gravity = 0f;
        config.effectScale = 1f;
        config.dirX = 1;
        config.isDieWhenAniEnd = true;
        config.boxColliderCenter = new Vector2(0, 0f);
        config.boxColliderSize = new Vector2(16, 16);
        config.testEntityType = new TestEntityType[1];
        config.hitCountLimit = int.MaxValue;
        config.dieParticleTypes = FXParticleTypes.None;
        config.disappearMode = ProjectileDisappearType.HitCheckAll;
        alive = true;
        isDelaying = false;
        delayClock = 0f;
        delayTime = 0f;
    }

    public override void onEnterFrame(float dt)
    {
        // While the game is paused, the delay count freezes as well as the projectile.
        if (Game.Instance.Paused) return;

        if (isDelaying)
        {
            // The delay counts fixed timer dt, so 0.5 seconds at a dt of 0.02 takes 25 frames. The
            // base update resumes on the frame after the fire shows.
            delayClock += Game.Instance.fixedTimer.dt;
            if(delayClock >= delayTime)
            {
                isDelaying = false;
                Show();
            }
            return;
        }
        base.onEnterFrame(dt);
    }

    public void DelayShoot(float time)
    {
        delayTime = time;
        isDelaying = true;
        // The fire is hidden at alpha 0 until Show restores it to 1.
        alpha = 0f;
    }

    void Show()
    {
        alpha = 1;
    }
}
