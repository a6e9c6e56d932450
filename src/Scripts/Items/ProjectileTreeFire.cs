/*
 * Configures a 32-by-44 wall-testing fire area under gravity 1 that deals 20 damage at interval 10
 * with no hit limit for a duration of 4, starting with zero velocity.
 */
using UnityEngine;

public partial class ProjectileTreeFire:SimpleProjectile
{
	public ProjectileTreeFire ()
	{

	}
    public override void abs_resetProjectileConfig()
    {
        config = new SimpleProjectileConfig();
        config.aniName = "shujing_fire";

        config.testWall = true;
        config.collisionDie = false;
        config.damageValue = 20;
        config.duration = 4;
        config.hitCountLimit = int.MaxValue;
        config.disappearMode = ProjectileDisappearType.HitCheckAll;

        config.realH = 44;
        config.realW = 32;
        config.gravity = 1;
        config.effectScale = 1f;
        config.dirX = 1;
        config.interval = 10;
        // Velocity is zeroed so each use starts at rest, whatever it held before.
        xVel = 0;
        yVel = 0;
    }

    public override void reset()
    {
        base.reset();
    }
}
