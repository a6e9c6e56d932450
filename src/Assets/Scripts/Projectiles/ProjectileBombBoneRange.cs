/// <summary>
/// 骷髅炸弹范围
/// </summary>
public class ProjectileBombBoneRange : SimpleProjectile
{
    public ProjectileBombBoneRange()
    {
    }

    /// <summary>
    /// Bone bomb blast that deals 2 damage in a 24 by 24 box centered 12 units above its position.
    /// It has a 1 second duration and also ends when its bonebomb animation finishes.
    /// </summary>
    public override void abs_resetProjectileConfig()
    {
        config = new SimpleProjectileConfig();

        config.aniName = "bonebomb";
        config.testWall = false;
        config.collisionDie = false;
        config.damageValue = 2f;
        config.duration = 1f;
        config.testEntityType = new TestEntityType[1];
        config.isDieWhenAniEnd = true;
        config.gravity = 0f;
        config.effectScale = 1f;
        config.isIgnoreOwnerScaleX = true;
        // This reads owner.scaleX, so owner must be set before the config reset runs.
        config.dirX = owner.scaleX > 0 ? 1 : -1;
        config.disappearMode = ProjectileDisappearType.HitCheckAll;
        // With HitCheckAll, the hit limit of 1 keeps the blast to a single counted hit.
        config.hitCountLimit = 1;
        config.dieEffectName = string.Empty;
        config.isFollowParentLive = false;
        config.ignorePlatformCollisions = false;
        config.boxColliderCenter = new UnityEngine.Vector2(0f, 12f);
        config.boxColliderSize = new UnityEngine.Vector2(24, 24);
        config.dieParticleTypes = FXParticleTypes.None;
    }
}
