/*
 * Falling fire skull that starts at rest and drops under half gravity. It dies on collision,
 * playing a star fire effect 5 units above its position, and leaves a ProjectileFloorFire where it
 * died.
 */
using UnityEngine;

/// <summary>
/// 火焰骷髅
/// </summary>
public class ProjectileFireSkullDrop : SimpleProjectile
{

    public ProjectileFireSkullDrop()
    {
    }

    public override void abs_resetProjectileConfig()
    {
        config = new SimpleProjectileConfig();
        config.aniName = "starFire";
        config.testWall = true;
        config.collisionDie = true;
        config.damageValue = 1f;
        config.duration = int.MaxValue;
        config.testEntityType = new TestEntityType[1];
        config.isDieWhenAniEnd = false;
        config.gravity = 0.5f;
        config.effectScale = 1f;
        config.dieParticleTypes = FXParticleTypes.None;
        config.isIgnoreOwnerScaleX = true;
        config.disappearMode = ProjectileDisappearType.HitCheckOnce;
        config.dieEffectName = "EffectStarFire";
        config.dieEffectPosOffset = new Vector3(0f, 5);
        config.ignorePlatformCollisions = false;
        config.boxColliderCenter = new Vector2(0f, 0f);
        config.boxColliderSize = new Vector2(4, 4);
        // It starts with no velocity, so gravity alone moves it unless a caller sets velocity
        // afterwards.
        this.xVel = 0;
        this.yVel = 0;
    }

    public override void reset()
    {
        base.reset();
    }

    public override void emitProjectileWhenDie()
    {
        base.emitProjectileWhenDie();
        // The floor fire is emitted for the skull's owner rather than the skull itself. Its
        // duration is raised to 25 seconds before it is placed at the skull's position and shot.
        var floorFire = Game.Instance.fxManager.emitNewSimpleProjectileByT<ProjectileFloorFire>(owner,false);
        floorFire.config.duration = 25f;
        floorFire.config.forcePos = new Vector2(x, y);
        floorFire.ReadyToShoot();
    }
}
