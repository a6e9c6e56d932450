/*
 * Harmless flash lasting 1 second. When it dies it calls FireEvilBall on its owner, cast to
 * BossEvilCommander, so the real attack follows the flash.
 */
using UnityEngine;

public class ProjectileEvilLight : SimpleProjectile
{
    public ProjectileEvilLight()
    {
    }

    public override void abs_resetProjectileConfig()
    {
        config = new SimpleProjectileConfig();
        config.aniName = "evillight";
        config.testWall = false;
        config.collisionDie = false;
        config.interval = 1;
        config.damageValue = 0f;
        config.duration = 1f;
        config.isPlayer = false;
        config.gravity = 0f;
        config.effectScale = 1f;
        config.dirX = 1;
        config.isDieWhenAniEnd = false;
        config.hitCountLimit = 0;
        config.dieParticleTypes = FXParticleTypes.None;
        config.disappearMode = ProjectileDisappearType.HitCheckAll;
    }

    public override void die()
    {
        base.die();
        (owner as BossEvilCommander).FireEvilBall();
    }
}
