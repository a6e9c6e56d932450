/*
 * Configures a stationary 32-by-32 smoke cloud with no gravity that checks hits at interval 1 with
 * no hit limit and ends when its animation finishes or its duration of 5 runs out. It does not
 * follow its parent's life, and die only defers to the base class.
 */
using UnityEngine;
public partial class ProjectileSkullExplode : SimpleProjectile {

    public ProjectileSkullExplode()
    {

    }

    public override void abs_resetProjectileConfig ()
    {
        config = new SimpleProjectileConfig();
        config.aniName = "bigsmoke02";

        config.testWall = false;
        config.collisionDie = false;
        config.interval = 1;
        config.damageValue = 1;
        config.duration = 5;
        config.isPlayer = false;

        config.gravity = 0;
        config.effectScale = 1f;

        config.dirX = 1;

        config.isDieWhenAniEnd = true;
        config.boxColliderCenter = new Vector2 (0, 0);
        config.boxColliderSize = new Vector2 (32, 32);
        config.testEntityType = new TestEntityType[1];
        config.hitCountLimit = int.MaxValue;
		config.dieParticleTypes = FXParticleTypes.None;
		config.disappearMode = ProjectileDisappearType.HitCheckAll;
        config.isFollowParentLive = false;
    }

    public override void die ()
    {
        base.die ();
    }

}
