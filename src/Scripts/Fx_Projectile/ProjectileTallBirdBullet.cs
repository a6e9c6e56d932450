/*
 * Configures an 8-by-8 bullet with no gravity and a duration of 3 that moves through a FirstTrace
 * behaviour: start speed 3, no acceleration, no sprite rotation, aimed at the player's position at
 * config time.
 */
using UnityEngine;
public partial class ProjectileTallBirdBullet : SimpleProjectile {

    public float startAngle;

    public ProjectileTallBirdBullet()
    {
        
    }

    public override void abs_resetProjectileConfig ()
    {
        config = new SimpleProjectileConfig();
        config.aniName = "bullet01";

        config.testWall = false;
        config.collisionDie = false;
        config.damageValue = 1;
        config.duration = 3;
        config.isPlayer = false;

        config.gravity = 0;
        config.effectScale = 0.5f;

        config.dirX = 1;
        config.testEntityType = new TestEntityType[1];
        config.boxColliderCenter = new Vector2(0, 0);
        config.boxColliderSize = new Vector2(8, 8);

        Vector3 dire = Vector3.right;
        dire = CustomTools.rotateVector3(dire, startAngle * Mathf.PI / 180);
        FirstTrace ft = this.AddEntityBehavior<FirstTrace>();
        ft.param = new EntityBehaviorParam();
        ft.param.startSpeed = 3f;
        ft.param.acceleratedSpeed = 0f;
        ft.param.needRotate = false;
        // Vector3 is a struct, so this stores the player's position as it is now; later player
        // movement does not change the target.
        ft.param.target = Game.Instance.player.transform.position;
        isIntPos = false;
    }

    public override void reset ()
    {
        base.reset ();
    }
}
