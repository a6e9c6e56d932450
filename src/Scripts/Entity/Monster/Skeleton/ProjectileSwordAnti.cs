/*
 * Configures a one-hit sword projectile with a 25-by-30 collider and no gravity that ends when its
 * animation finishes and points in its owner's facing direction.
 */
using UnityEngine;
public partial class ProjectileSwordAnti : SimpleProjectile {

    public float startAngle;

    public ProjectileSwordAnti()
    {
        
    }

    public override void abs_resetProjectileConfig ()
    {
        config = new SimpleProjectileConfig();
        config.aniName = "SwordAnti";
        config.testWall = false;
        config.collisionDie = false;
        config.damageValue = 1;
        config.duration = int.MaxValue;
        config.isPlayer = false;
        config.testEntityType = new TestEntityType[1];
        config.isDieWhenAniEnd = true;
        config.gravity = 0;
        config.effectScale = 1.5f;

        config.dirX = 1;

        config.isIgnoreOwnerScaleX = false;

        // This assignment decides dirX: 1 when the owner's scaleX is positive, otherwise -1; owner
        // must be set before this reset.
        config.dirX = owner.scaleX > 0 ? 1 : -1;
        config.disappearMode = ProjectileDisappearType.HitCheckAll;
        config.hitCountLimit = 1;

        config.boxColliderCenter = Vector2.zero;
        config.boxColliderSize = new Vector2(25, 30);
        
        // Copies the config gravity of 0 onto the live gravity field.
        gravity = config.gravity;
        isIntPos = false;
    }

    public override void reset ()
    {
        base.reset ();
    }
}
