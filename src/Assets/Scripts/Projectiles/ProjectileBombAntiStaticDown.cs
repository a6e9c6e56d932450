/*
 * Falling bomb that deals no damage itself and tests walls. When it dies it emits one
 * ProjectileBombAntiRange blast through the fx manager, passing itself as the source.
 */
using UnityEngine;

/// <summary>
/// 下落状态的static
/// </summary>
public class ProjectileBombAntiStaticDown : SimpleProjectile
{
    public ProjectileBombAntiStaticDown()
    {
    }

    public override void abs_resetProjectileConfig()
    {
        config = new SimpleProjectileConfig();
        config.aniName = "projectileBomb";
        config.testWall = true;
        config.collisionDie = false;
        config.damageValue = 0f;
        // An int.MaxValue duration means it does not run out by time; with isDieWhenAniEnd set, it
        // ends when its projectileBomb animation finishes.
        config.duration = int.MaxValue;
        config.testEntityType = new TestEntityType[1];
        config.isDieWhenAniEnd = true;
        config.gravity = 0f;
        config.effectScale = 1f;
        config.dieParticleTypes = FXParticleTypes.None;
        config.isIgnoreOwnerScaleX = true;
        config.dirX = owner.scaleX > 0 ? 1 : -1;
        config.disappearMode = ProjectileDisappearType.HitCheckOnce;
        config.dieEffectName = string.Empty;
        config.isPlayer = false;
        config.ignorePlatformCollisions = false;
        config.boxColliderCenter = new Vector2(0f, 0f);
        config.boxColliderSize = new Vector2(8f, 8f);
    }

    void startDown()
    {
        this.gravity = 1f;
    }

    public override void reset()
    {
        base.reset();
    }

    public override void emitProjectileWhenDie()
    {
        base.emitProjectileWhenDie();
        // The blast is emitted after the base death handling has run.
        Game.Instance.fxManager.emitNewSimpleProjectileByT<ProjectileBombAntiRange>(this, true);
    }
}
