/*
 * Configures a 12-by-12 fire ball with no gravity and a duration of 6 that steers itself through
 * an attached ConsistentTrace behaviour, starting at speed 3 with turn rate 25 and rotating to
 * face its heading.
 */
using UnityEngine;
public partial class ProjectileStoneFireBall : SimpleProjectile {

    public float startAngle;

    public ProjectileStoneFireBall()
    {

    }

    public override void abs_resetProjectileConfig ()
    {
        config = new SimpleProjectileConfig();
        config.aniName = "fireball06";

        config.testWall = false;
        config.collisionDie = false;
        config.damageValue = 1;
        config.duration = 6;
        config.isPlayer = false;

        config.gravity = 0;
        config.effectScale = 1f;

        config.dirX = 1;
        config.testEntityType = new TestEntityType[1];
        config.boxColliderCenter = new Vector2(0, 0);
        config.boxColliderSize = new Vector2(12, 12);

        // The behaviour's param is replaced with a new object here, so its speed, turn rate and
        // rotation settings come from these lines on every config reset.
        ConsistentTrace ct = this.AddEntityBehavior<ConsistentTrace>();
        ct.param = new EntityBehaviorParam();
        ct.param.startSpeed = 3f;
        ct.param.turnRate = 25f;
        ct.param.needRotate = true;
        isIntPos = false;
    }

    public override void reset ()
    {
        base.reset ();
    }
}
