/*
 * Configures the small bone that ProjectileSkullBigBone scatters: an 8-by-8 collider, gravity 0.1,
 * dying on wall or collision. ReadyToShoot aims the same 30-unit-high arc at the player's x as the
 * big bone, clamping the landing height to the peak when the player is higher.
 */
using UnityEngine;
public partial class ProjectileSkullSmallBone : SimpleProjectile {

    public ProjectileSkullSmallBone()
    {

    }

    public override void abs_resetProjectileConfig ()
    {
        config = new SimpleProjectileConfig();
        config.aniName = "smallBone";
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
        config.boxColliderSize = new Vector2 (8, 8);
        isIntPos = false;
    }


    /// <summary>
    /// Emitted 40 units left of and 30 units below the player, the peak equals the player's y, so
    /// fall time is 0, rise about 24.5, yVel about 2.45 and xVel 40/24.5, about 1.63. When the big
    /// bone spawns it, these values are overwritten right after this call.
    /// </summary>
    public override void ReadyToShoot ()
    {
        base.ReadyToShoot ();

        float targetX = Game.Instance.player.x;
        gravity = config.gravity;
        float endY = Game.Instance.player.y;
        float h = 30f;
        float peakY = this.emitPos.y + h;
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
}
