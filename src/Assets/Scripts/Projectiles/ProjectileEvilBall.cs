using UnityEngine;

// the Evil Commander's lightning: form 1 a light ball wandering off in a random direction, form 2 the
// full-screen flash that covers the map; the end of the full-screen one ends the boss's lightning attack
public class ProjectileEvilBall : SimpleProjectile
{
    private int aniFrame;

    public override void abs_resetProjectileConfig()
    {
        config = new SimpleProjectileConfig();
        config.singleSpriteName = "evilball";
        config.damageValue = 1f;
        config.duration = 2f;
        config.testEntityType = new TestEntityType[1];
        aniFrame = 1;
    }

    public void SetAniFrame(int frame)
    {
        aniFrame = frame;
        if (frame == 1)
        {
            float angle = Random.Range(0f, 2 * Mathf.PI);
            xVel = Mathf.Cos(angle);
            yVel = Mathf.Sin(angle);
        }
    }

    public override void ReadyToShoot()
    {
        base.ReadyToShoot();
        if (aniFrame == 2)
        {
            var map = Game.Instance.map;
            selfCollider.center = new Vector3(map.mapW / 2f - x, map.mapH / 2f - y);
            selfCollider.size = new Vector3(map.mapW, map.mapH, 1);
        }
    }

    public override void die()
    {
        if (alive)
        {
            base.die();
            if (aniFrame == 2)
            {
                (owner as BossEvilCommander).EvilBallDie();
            }
        }
    }
}
