/*
 * Boss stone that falls under gravity and bounces twice off the ground, losing a third of its
 * vertical speed each time, then comes to rest. Its animation frame steps with each landing, and
 * touching a wall destroys it.
 */
using UnityEngine;

public class ProjectileBossStone : SimpleProjectile
{
    int forceFrame = 0;
    int landCount = 0;
    public ProjectileBossStone()
    {
    }

    public override void abs_resetProjectileConfig()
    {

        config = new SimpleProjectileConfig();
        config.aniName = "projectileBossStone";
        config.testWall = true;
        config.collisionDie = false;
        config.damageValue = 1f;
        config.duration = 10f;
        config.testEntityType = new TestEntityType[1];
        config.isDieWhenAniEnd = false;
        config.gravity = 1f;
        config.effectScale = 1f;
        config.dieParticleTypes = FXParticleTypes.STONE;
        config.isIgnoreOwnerScaleX = true;
        config.dirX = owner.scaleX > 0 ? 1 : -1;
        config.disappearMode = ProjectileDisappearType.HitCheckOnce;
        config.dieEffectName = string.Empty;
        config.isPlayer = false;
        config.hitCountLimit = 1;
        config.ignorePlatformCollisions = false;
        config.boxColliderCenter = new Vector2(0f, 0f);
        config.boxColliderSize = new Vector2(16f, 16f);
    }

    public override void handleAnimation(float dt)
    {
        // Sets the frame to forceFrame before base handling, so the frame shows landing state: 0
        // in the air, 1 after the first bounce, and 2 after the second bounce and at rest.
        frame = forceFrame;
        base.handleAnimation(dt);
    }

    public override void reset()
    {
        base.reset();
        this.forceFrame = 0;
        this.landCount = 0;
        // The handlers are attached in reset. The ground handler removes itself on the third
        // landing.
        this.onCollideDown += this.ProjectileBossStone_onCollideDown;
        this.onWall += ProjectileBossStone_onWall;
    }

    private void ProjectileBossStone_onWall(Entity entity = null)
    {
        this.die();   
    }

    private void ProjectileBossStone_onCollideDown(Entity entity = null)
    {
        // On landCount 0 and 1 the stone bounces: yVel becomes -2/3 of yVelSrc, so a speed of 6 on
        // impact leaves 4 in the other direction. Ten stone particles also burst 8 units below it.
        if (this.landCount < 2)
        {
            //反弹
            this.yVel = -this.yVelSrc * 2 / 3;
            this.forceFrame += 1;
            //掉落爆炸粒子
            Game.Instance.fxManager.emitParticles(new Vector2(this.x, this.y - 8f), 1f, FXParticleTypes.STONE, 10);
        }
        else if (this.landCount >= 2)
        {
            // On the third landing this stops the bounce handler and the vertical speed and holds
            // frame 2.
            this.onCollideDown -= this.ProjectileBossStone_onCollideDown;
            //落地
            this.yVel = 0;
            this.forceFrame = 2;
        }
        this.landCount += 1;
    }

    public override void emitProjectileWhenDie()
    {
        base.emitProjectileWhenDie();
    }
}
