/*
 * Configures a harmless star with gravity 1 and a 16-by-16 collider, launched in its owner's
 * facing direction, that dies on wall or collision and then spawns a ProjectileFloorFire at its
 * death point.
 */
using UnityEngine;
public partial class ProjectileStarFire : SimpleProjectile {

    public ProjectileStarFire()
    {

    }

    public override void abs_resetProjectileConfig ()
    {
        config = new SimpleProjectileConfig();
        config.aniName = "starFire";
        config.testWall = true;
        config.collisionDie = true;
        config.damageValue = 0;
        config.duration = int.MaxValue;
        config.testEntityType = new TestEntityType[1];
        config.isDieWhenAniEnd = false;
        config.gravity = 1;
        config.effectScale = 1f;
        config.dieParticleTypes = FXParticleTypes.None;
        

        config.isIgnoreOwnerScaleX = true;

        // dirX is 1 when the owner's scaleX is positive, otherwise -1; owner must be set before
        // this reset runs.
        config.dirX = owner.scaleX > 0 ? 1 : -1;
        config.disappearMode = ProjectileDisappearType.HitCheckOnce;
        config.dieEffectName = string.Empty;
        config.isPlayer = false;

        config.ignorePlatformCollisions = false;
        
        config.boxColliderCenter = new Vector2(0, 0);
        config.boxColliderSize = new Vector2(16, 16);
    }

    public override void reset ()
    {
        base.reset ();
    }

	/// <summary>
	/// Base death emission runs first; the floor fire then gets forcePos set to this star's final x
	/// and y before its ReadyToShoot, so it starts where the star ended.
	/// </summary>
	public override void emitProjectileWhenDie ()
	{
		base.emitProjectileWhenDie ();
        SimpleProjectile pro = Game.Instance.fxManager.emitNewSimpleProjectileByT<ProjectileFloorFire>(this.owner, false);
        pro.config.forcePos = new Vector2(this.x, this.y);
        pro.ReadyToShoot();
	}
}
