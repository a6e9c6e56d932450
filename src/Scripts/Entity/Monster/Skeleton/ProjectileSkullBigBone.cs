/*
 * Configures a bone lobbed at the player that splits on death. ReadyToShoot solves an arc that
 * rises 30 units above the emit point and comes down at the player's x, and emitProjectileWhenDie
 * fires four ProjectileSkullSmallBone from the death point, two to each side.
 */
using UnityEngine;
public partial class ProjectileSkullBigBone : SimpleProjectile {

    public ProjectileSkullBigBone()
    {

    }

    public override void abs_resetProjectileConfig ()
    {
        config = new SimpleProjectileConfig();
        config.aniName = "bigBone";
        config.testWall = true;
        config.collisionDie = true;
        config.damageValue = 1;
        config.duration = int.MaxValue;
        config.isPlayer = false;
        config.testEntityType = new TestEntityType[1];
        config.gravity = 0.1f;
        config.effectScale = 1f;

        config.dirX = 1;

        config.boxColliderCenter = Vector2.zero;
        config.boxColliderSize = new Vector2 (16, 16);
        isIntPos = false;
    }


    /// <summary>
    /// With gravity g, rising 30 units takes sqrt(60/g) and falling from the peak to the player's y
    /// takes sqrt(2·drop/g); xVel spreads the x gap over their sum. With g 0.1 and the player level
    /// and 60 units away: rise and fall about 24.5 each, yVel about 2.45, xVel about 1.22.
    /// </summary>
    public override void ReadyToShoot ()
    {
        base.ReadyToShoot ();

        float targetX = Game.Instance.player.x;
        // The arc divides by gravity, so a zero config gravity would make the times infinite.
        gravity = config.gravity;
        float endY = Game.Instance.player.y;
        float h = 30f;
        float peakY = this.emitPos.y + h;
        // A target above the peak is clamped to it so the fall term never takes a negative square
        // root; such shots reach the player's x at peak height.
        if (endY > peakY)
            endY = peakY;
        float riseTime = Mathf.Sqrt (h * 2f / gravity);
        float fallTime = Mathf.Sqrt ( (peakY - endY) * 2f / gravity);
        float flightTime = riseTime + fallTime;
        this.yVel = riseTime * gravity;
        this.xVel = (targetX - this.emitPos.x) / flightTime;
    }

    public override void reset ()
    {
        base.reset();
    }

    /// <summary>
    /// Each small bone launches along (∓1, 2) normalized times 3, about (∓1.34, 2.68), and the
    /// second of each pair doubles the horizontal part to about 2.68. These velocities are set
    /// after ReadyToShoot, replacing the aimed arc it computes.
    /// </summary>
    public override void emitProjectileWhenDie ()
    {
        base.emitProjectileWhenDie ();
        for (int i = 0; i < 2; ++i)
        {
            Vector3 v = new Vector3( i == 0 ? -1f : 1f, 2).normalized * 3;
            for (int j = 0; j < 2; ++j)
            {
                ProjectileSkullSmallBone pro = Game.Instance.fxManager.emitNewSimpleProjectileByT<ProjectileSkullSmallBone>(this.owner, false);
                pro.config.forcePos = new Vector2(this.x, this.y);
                pro.ReadyToShoot();
                pro.xVel = v.x * (j + 1);
                pro.yVel = v.y;
            }

        }
    }
}
