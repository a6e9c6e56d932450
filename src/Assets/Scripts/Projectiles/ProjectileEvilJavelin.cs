using UnityEngine;

// a javelin of the Evil Commander: it hangs where it is put, is thrown at the player once its delay is over,
// and tells the boss when it is gone
public class ProjectileEvilJavelin : SimpleProjectile
{
    // px a frame
    public const float throwSpeed = 6;

    private float delayTime;
    private float delayClock;
    private bool thrown;

    public override void abs_resetProjectileConfig()
    {
        config = new SimpleProjectileConfig();
        config.singleSpriteName = "eviljavelin";
        config.testWall = true;
        config.collisionDie = true;
        config.damageValue = 1f;
        config.testEntityType = new TestEntityType[1];
        delayTime = 0;
        delayClock = 0;
        thrown = false;
    }

    public void DelayShoot(float time)
    {
        delayTime = time;
    }

    public override void onEnterFrame(float dt)
    {
        if (isShooting && !thrown)
        {
            delayClock += Game.Instance.fixedTimer.dt;
            if (delayClock < delayTime)
            {
                return;
            }
            thrown = true;
            var player = Game.Instance.player;
            Vector3 aim = new Vector3(player.x - x, player.y - y).normalized * throwSpeed;
            xVel = aim.x;
            yVel = aim.y;
        }
        base.onEnterFrame(dt);
    }

    public override void die()
    {
        if (alive)
        {
            base.die();
            (owner as BossEvilCommander).EvilJavelinDie();
        }
    }
}
