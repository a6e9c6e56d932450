/*
 * Moves a bone out and back along curved arcs between two points given to SetStartAndEnd, and
 * switches the owning zombie to its break state when the bone dies. handleMovement slerps around
 * the endpoints' midpoint shifted by an offset, advancing a 0-to-1 fraction by speedAdd per call.
 * The first arrival swaps the endpoints and bends the arc the other way; the second arrival kills
 * it. SetStartAndEnd must run before the first movement step, since the arc reads sV and eV.
 */
using UnityEngine;
public partial class ProjectileZombieBone : SimpleProjectile {

    /// <summary>
    /// Current leg's start and end; swapped after the first arrival so the return leg reuses the
    /// same math.
    /// </summary>
    private Vector3 sV;
    private Vector3 eV;

    private Vector3 frameV;
    private float startTime;
    private int arriveTimes;

    /// <summary>
    /// Shifts added to the midpoint to bend the arc: +30 in y on the way out, -60 on the way back;
    /// offset holds the one in use.
    /// </summary>
    private Vector3 downOffset;
    private Vector3 upOffset;
    private Vector3 offset;

    /// <summary>
    /// Slerp fraction for the current leg, reset to 0 at each leg start; at 0.06 per call it passes
    /// 1 after 17 increments (1.02), and Slerp clamps it to the end point.
    /// </summary>
    public float speed;
    public float speedAdd;

    public ProjectileZombieBone()
    {

    }

    public override void abs_resetProjectileConfig ()
    {
        config = new SimpleProjectileConfig();
        config.aniName = "zombiebone";

        config.testWall = false;
        config.collisionDie = false;
        config.interval = 1;
        config.damageValue = 1;
        config.duration = 10;
        config.isPlayer = false;

        config.gravity = 0;
        config.effectScale = 1.5f;

        config.dirX = 1;

        config.isDieWhenAniEnd = false;

        config.boxColliderCenter = Vector2.zero;
        config.boxColliderSize = new Vector2 (8, 8);

        config.testEntityType = new TestEntityType[1];
        config.hitCountLimit = 1;
        config.dieParticleTypes = FXParticleTypes.None;
        config.disappearMode = ProjectileDisappearType.HitCheckAll;
        arriveTimes = 0;

        downOffset = new Vector3(0, 30, 0);
        upOffset = new Vector3(0, -60, 0);

        offset = downOffset;
        speed = 0;
        speedAdd = 0.06f;

    }

    public override void handleMovement (float dt)
    {
        // Expressing both endpoints relative to the shifted midpoint makes Slerp sweep an arc
        // around it rather than a straight line; from (0,0) to (100,0) on the way out the pivot is
        // (50,30), giving vectors (-50,-30) and (50,-30).
        Vector3 middleVec = (sV + eV) * 0.5f; 
        middleVec += offset;
        Vector3 sCenter = sV - middleVec;
        Vector3 eCenter = eV - middleVec;
        this.frameV = Vector3.Slerp(sCenter,  eCenter, speed);
        frameV += middleVec;

        x = frameV.x;
        y = frameV.y;
        speed += speedAdd;
        // Turns the sprite toward a point 16 units above the current end point, measured from the
        // transform position.
        Vector3 dirV = eV + new Vector3(0, 16, 0) - this.transform.position;
        this.rotation = Mathf.Atan2(dirV.y, dirV.x) * Mathf.Rad2Deg;

        // Arrival means within 0.2 units on each axis of the slerped point.
        if (Mathf.Abs(frameV.x - eV.x) <= 0.2 && Mathf.Abs(frameV.y - eV.y) <= 0.2)  //到达终点
        {
            arriveTimes += 1;
            if(arriveTimes == 2)    //两次到终点销毁骨头，终结者状态为BreakState
            {
                die();
            }
            else    //第一次到终点，修改移动方向
            {
                Vector3 tV = sV;
                sV = eV;
                eV = tV;
                startTime = Time.time;

                offset = upOffset;
                speed = 0;
            }
        }
    }

    /// <summary>
    /// Sets both endpoints for the first leg; call this before movement starts.
    /// </summary>
    public void SetStartAndEnd(Vector3 sv, Vector3 ev)
    {
        sV = sv;
        eV = ev;
        startTime = Time.time;

    }

    /// <summary>
    /// Relies on the owner being an EnemyZombie; after base death handling it switches that zombie
    /// to its break state.
    /// </summary>
    public override void die ()
    {
        base.die ();
        (this.owner as EnemyZombie).TurnToBreakState();

    }
}
