/*
 * Bone bomb that flies along a circular arc from the start point to the end point given to
 * SetStartAndEnd, then back along a second arc, speeding up each frame. Finishing both legs counts
 * as a normal death and produces no blast. Touching a side collider, wall or map border, or
 * hitting a player, knocks it out of flight so it falls. Once it lands it flashes for 1.5 seconds
 * and dies. Any death other than finishing both legs emits a ProjectileBombBoneRange blast near
 * it.
 */
using UnityEngine;

/// <summary>
/// 骷髅炸弹
/// </summary>
public class ProjectileBombBone : SimpleProjectile
{
    private Vector3 sV;
    private Vector3 eV;
    private Vector3 frameV;
    private float startTime;
    private int arriveTimes;

    private Vector3 downOffset;
    private Vector3 upOffset;
    private Vector3 offset;

    /// <summary>
    /// Seconds since landing, counted in handleAnimation. The bomb dies when this reaches 1.5.
    /// </summary>
    private float bombClock;

    public float speed;
    public float speedAdd;

    /// <summary>
    /// Set once the bomb is knocked out of its arc. After that, the flight code and the base
    /// animation are skipped while it falls under gravity.
    /// </summary>
    private bool readydropdown;

    private bool haddropdown;

    private bool isNormalDie;//正常死亡

    public ProjectileBombBone()
    {
    }

    public override void abs_resetProjectileConfig()
    {
        config = new SimpleProjectileConfig();
        config.aniName = "circlebone";
        config.testWall = true;
        config.collisionDie = false;
        config.interval = 1;
        config.damageValue = 0f;
        config.duration = 10f;
        config.isPlayer = false;
        config.gravity = 0f;
        config.effectScale = 1.5f;
        config.dirX = 1;
        config.isDieWhenAniEnd = false;
        config.boxColliderCenter = new Vector2(0f, 0f);
        config.boxColliderSize = new Vector2(8f, 8f);
        config.testEntityType = new TestEntityType[1];
        config.dieParticleTypes = FXParticleTypes.None;
        config.disappearMode = ProjectileDisappearType.HitCheckOnce;
        arriveTimes = 0;
        downOffset = new Vector3(0f, 30f, 0f);
        upOffset = new Vector3(0f, -60f, 0f);
        offset = downOffset;
        speed = 0f;
        speedAdd = 0.06f;
        readydropdown = false;
        isStopByCollider = true;
        isIntPos = true;
        haddropdown = false;
        alpha = 1f;
        bombClock = 0;
        isNormalDie = false;

        // Handlers are removed before they are added, so running this reset again on the same
        // object does not subscribe them twice.
        onCollideDown -= OnColliderDown;
        onCollideLeft -= onCollisionLeftRight;
        onCollideRight -= onCollisionLeftRight;
        onMapBorderLeft -= onCollisionLeftRight;
        onMapBorderRight -= onCollisionLeftRight;
        onWallCollideLeft -= onCollisionLeftRight;
        onWallCollideRight -= onCollisionLeftRight;

        onCollideDown += OnColliderDown;
        onCollideLeft += onCollisionLeftRight;
        onCollideRight += onCollisionLeftRight;
        onMapBorderLeft += onCollisionLeftRight;
        onMapBorderRight += onCollisionLeftRight;
        onWallCollideLeft += onCollisionLeftRight;
        onWallCollideRight += onCollisionLeftRight;
    }

    public void OnColliderDown(Entity entity = null)
    {
        haddropdown = true;
    }

    public void onCollisionLeftRight(Entity entity = null)
    {
        readydropdown = true;
        // Clears velocity and rotation and turns on gravity, so the bomb drops straight down from
        // where it was stopped.
        xVel = yVel = 0;
        gravity = 1f;
        rotation = 0f;
    }

    protected override void hitTarget(Entity target, bool isEnemy)
    {
        base.hitTarget(target, isEnemy);
        // A player hit knocks the bomb out of flight the same way a side collision does.
        if(target is Player)
        {
            onCollisionLeftRight();
        }
    }

    public override void handleAnimation(float dt)
    {
        if(haddropdown)
        {
            // Cycles alpha through 1, 2, 0, 1 and so on each frame, so the bomb flashes while the
            // fuse counts.
            alpha = (alpha + 1) % 3;
            // Counts with the fixed timer's dt, not the dt argument.
            bombClock += Game.Instance.fixedTimer.dt;
            if(bombClock >= 1.5f)
            {
                bombClock = 0;
                die();
            }
        }

        // Once it is falling or landed, the base animation is skipped and the current frame is
        // frozen.
        if (readydropdown) return;

        base.handleAnimation(dt);
    }

    public override void handleMovement(float dt)
    {
        if (!readydropdown)
        {
            // The arc's center is the midpoint of the two points shifted by offset: +30 on y for
            // the first leg and -60 for the return. Because of this, the two legs curve on
            // opposite sides of the line between the points.
            Vector3 center = (sV + eV) * 0.5f;
            center += offset;
            Vector3 sCenter = sV - center;
            Vector3 eCenter = eV - center;
            // Vector3.Slerp clamps speed to 0..1. With speedAdd at 0.06, speed passes 1 after 17
            // increments (0.06 × 17 = 1.02), which lands exactly on the end point.
            frameV = Vector3.Slerp(sCenter, eCenter, speed);
            frameV += center;
            // Instead of setting x and y directly, this sets the velocity to the gap to the next
            // arc point and lets base.handleMovement move it. With isStopByCollider on, colliders
            // can then stop it.
            xVel = frameV.x - x;
            yVel = frameV.y - y;
            speed += speedAdd;
            Vector3 target = eV + new Vector3(0f, 16f, 0f) - transform.position;

            // Turns the sprite to face a point 16 units above the end point.
            rotation = Mathf.Atan2(target.y, target.x) * Mathf.Rad2Deg;
            // Being within 0.2 on both axes counts as arrival. The first arrival swaps the points,
            // resets speed and switches to upOffset for the return leg. The second arrival is a
            // normal death.
            if (Mathf.Abs(frameV.x - eV.x) <= 0.2 && Mathf.Abs(frameV.y - eV.y) <= 0.2)
            {
                arriveTimes++;//移动几次
                if (arriveTimes == 2)
                {
                    isNormalDie = true;
                    die();
                }
                else
                {
                    Vector3 tmp = sV;
                    sV = eV;
                    eV = tmp;
                    startTime = Time.time;
                    offset = upOffset;
                    speed = 0f;
                }
            }
        }
        base.handleMovement(dt);
    }

    public void SetStartAndEnd(Vector3 sv, Vector3 ev)
    {
        sV = sv;
        eV = ev;
        startTime = Time.time;
    }

    public override void emitProjectileWhenDie()
    {
        base.emitProjectileWhenDie();
        if(!isNormalDie)
        {
            ProjectileBombBoneRange range = Game.Instance.fxManager.emitNewSimpleProjectileByT<ProjectileBombBoneRange>(this,false);
            // The blast is placed 5 units right and 6 units below the bomb's position.
            range.config.forcePos = new Vector2(x + 5f, y - 6f);
            range.ReadyToShoot();
        }
    }
}
