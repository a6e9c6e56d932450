/*
 * Short-lived blast zone left by the anti bombs when they die. It plays the bigSmoke04 animation
 * in place as a 30 by 30 box, with no gravity and no wall test, and can deal 1 damage.
 */
using UnityEngine;

/// <summary>
/// 炸范围生成器
/// </summary>
public class ProjectileBombAntiRange : SimpleProjectile
{
    public ProjectileBombAntiRange()
    {
    }

    public override void abs_resetProjectileConfig()
    {
        config = new SimpleProjectileConfig();
        config.aniName = "bigSmoke04";
        config.testWall = false;
        config.collisionDie = false;
        config.damageValue = 1f;
        config.duration = 5f;
        config.testEntityType = new TestEntityType[1];
        // The duration is 5 seconds, but the projectile ends when its animation finishes if that
        // comes first.
        config.isDieWhenAniEnd = true;
        config.gravity = 0f;
        config.effectScale = 1f;
        config.dieParticleTypes = FXParticleTypes.None;
        config.isIgnoreOwnerScaleX = true;
        // This reads owner.scaleX, so owner must already be set before this config reset runs.
        config.dirX = owner.scaleX > 0 ? 1 : -1;
        config.disappearMode = ProjectileDisappearType.HitCheckAll;
        config.hitCountLimit = 1;
        config.dieEffectName = string.Empty;
        config.isPlayer = false;
        config.isFollowParentLive = false;
        config.ignorePlatformCollisions = false;
        config.boxColliderCenter = new Vector2(0f, 0f);
        config.boxColliderSize = new Vector2(30f, 30f); 
    }

    public override void reset()
    {
        base.reset();
    }
}
