/*
 * Configures a wall-testing seed thrown up and forward from its owner, spinning in flight, falling
 * under gravity 1, dealing 10 damage and emitting projectile 1001 when it dies.
 */
using UnityEngine;
public partial class ProjectilePlayerTreeSeed : SimpleProjectile {

    public ProjectilePlayerTreeSeed()
    {

    }

    public override void abs_resetProjectileConfig ()
    {
        config = new SimpleProjectileConfig();
        config.aniName = "shujingzhongzi";
        config.testWall = true;
        config.collisionDie = true;
        config.damageValue = 10;
        config.duration = int.MaxValue;
        config.realH = 16;
        config.realW = 16;
        config.gravity = 1;
        config.interval = 10;
        config.effectScale = 0.5f;
        config.dirX = -1;
        config.dieProjectileList = new int[1]{ 1001 };
        config.ignorePlatformCollisions = false;

        // Launches 45 degrees up toward the owner's facing side at speed 10: scaleX above 0 gives
        // (7.07, 7.07), otherwise (-7.07, 7.07). Reads owner, so owner must be set before this
        // reset.
        Vector3 velV3 = new Vector2( owner.scaleX > 0 ? 1f : -1f, 1).normalized * 10;
        xVel = velV3.x;
        yVel = velV3.y;
        // Adds the spin behaviour with rotateSpeed -20 and turns it on in the same reset.
        AutoRotateSelf rotate = this.AddEntityBehavior<AutoRotateSelf>();
        rotate.rotateSpeed = -20;
        this.EnableProjectileBehavior <AutoRotateSelf>(true);
    }

    public override void reset ()
    {
        base.reset ();
    }

}
