/*
 * Bone that travels from a start point to an end point along a circular arc, then back along a
 * second arc that bulges on the other side, tracing a loop. It then dies and calls
 * OnCirCleBoneBack on its owner, cast to BossSkeletalMage. Position is written directly each
 * frame, so no gravity or collision movement applies. It carries 1 damage.
 */
using UnityEngine;
public class ProjectileCircleBone : SimpleProjectile {

    private Vector3 sV;
    private Vector3 eV;
    private Vector3 frameV;
    private float startTime;
    private int arriveTimes;

    private Vector3 downOffset;
    private Vector3 upOffset;
    private int downDir;
    private int upDir;
    private int offsetDir;
    private Vector3 offset;

    public float speed;
    public float speedAdd;

    private Vector3 perpendicularVec;

    public ProjectileCircleBone()
    {
    }

    public override void abs_resetProjectileConfig()
    {
        config = new SimpleProjectileConfig();
        config.aniName = "circlebone";
        config.testWall = false;
        config.collisionDie = false;
        config.interval = 1;
        config.damageValue = 1f;
        config.duration = 10f;
        config.isPlayer = false;
        config.gravity = 0f;
        config.effectScale = 1.5f;
        config.dirX = 1;
        config.isDieWhenAniEnd = false;
        config.boxColliderCenter = new Vector2(0f, 0f);
        config.boxColliderSize = new Vector2(8, 8);
        config.testEntityType = new TestEntityType[1];
        config.hitCountLimit = 1;
        config.dieParticleTypes = FXParticleTypes.None;
        config.disappearMode = ProjectileDisappearType.HitCheckAll;
        arriveTimes = 0;
        downOffset = new Vector3(0, 1f);
        upOffset = new Vector3(0, -1f);
        downDir = -30;
        upDir = 30;
        offsetDir = downDir;
        offset = downOffset;
        speed = 0f;
        speedAdd = 0.04f;
    }

    public override void handleMovement(float dt)
    {
        Vector3 center = (sV + eV) * 0.5f;
        // The center moves off the midpoint along the unit perpendicular, by -30 on the outward
        // leg and +30 on the return, so the two arcs bulge on opposite sides. For example, a start
        // of (0,0) and an end of (100,0) put the center 30 units to one side of (50,0).
        center = center + perpendicularVec * offsetDir;
        Vector3 sCenter = sV - center;
        Vector3 eCenter = eV - center;
        // Slerp between the two center-relative vectors traces the arc. Speed is clamped to 0..1
        // and, at 0.04 per frame, reaches 1 after 25 steps.
        frameV = Vector3.Slerp(sCenter, eCenter, speed);
        frameV += center;
        // x and y are set outright, and base.handleMovement is not called.
        x = frameV.x;
        y = frameV.y;
        speed += speedAdd;
        Vector3 target = eV + new Vector3(0f,16f,0f) - transform.position;

        rotation = Mathf.Atan2(target.y, target.x) * Mathf.Rad2Deg;
        // Being within 0.2 on both axes counts as arrival. The first arrival swaps the ends and
        // flips offsetDir; the second kills the bone.
        if(Mathf.Abs(frameV.x - eV.x) <= 0.2 && Mathf.Abs(frameV.y - eV.y) <= 0.2)
        {
            arriveTimes++;
            if(arriveTimes == 2)
            {
                die();
            }
            else
            {
                Vector3 tmp = sV;
                sV = eV;
                eV = tmp;
                startTime = Time.time;
                offsetDir = upDir;
                speed = 0f;
            }
        }
    }

    public void SetStartAndEnd(Vector3 sv,Vector3 ev)
    {
        sV = sv;
        eV = ev;
        // The perpendicular is computed only here and kept for both legs.
        perpendicularVec = CustomTools.GetVectorPerpendicular(sV - eV);
        perpendicularVec.Normalize();
        startTime = Time.time;
    }

    public override void die()
    {
        base.die();
        (owner as BossSkeletalMage).OnCirCleBoneBack();
    }
}
