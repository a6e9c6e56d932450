/*
 * Configures a 4-by-4 bullet with no gravity and a duration of 3 that is not stopped by colliders
 * or tile tests and has no hit limit. ReadyToShoot sets its horizontal speed from the move
 * direction times baseVel 2.
 */
using UnityEngine;
public partial class ProjectilePumpkinBullet : SimpleProjectile {

    public ProjectilePumpkinBullet()
    {

    }

    public override void abs_resetProjectileConfig ()
    {
        config = new SimpleProjectileConfig();
        config.aniName = "bullet05";

        config.testWall = false;
        config.collisionDie = false;
        config.interval = 1;
        config.damageValue = 1;
        config.duration = 3;
        config.isPlayer = false;

        config.gravity = 0;
        config.effectScale = 1f;

        config.dirX = 1;

        config.isDieWhenAniEnd = false;

        config.boxColliderCenter = Vector2.zero;
        config.boxColliderSize = new Vector2 (4, 4);

        config.testEntityType = new TestEntityType[1];
        config.hitCountLimit = int.MaxValue;
		config.dieParticleTypes = FXParticleTypes.None;
		config.disappearMode = ProjectileDisappearType.HitCheckAll;

        isStopByCollider = false;
        baseVel = 2;
        isTestTile = false;
    }

	/// <summary>
	/// xVel is set after base.ReadyToShoot so it uses moveDir as that call leaves it; a moveDir.x
	/// of -1 gives xVel -2.
	/// </summary>
	public override void ReadyToShoot ()
	{
		base.ReadyToShoot ();
		xVel = moveDir.x * baseVel;
	}
}
