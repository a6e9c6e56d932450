/*
 * A ground enemy that alternates between resting and jumping. In state 1 it stands still until
 * breakTime reaches breakTimer. It then aims a jump either at the player (state 4) or at its own
 * spot (state 2). doSthWhenStateEnd moves state 4 on to state 2, and when state 2 ends it computes
 * a ballistic velocity toward the target and enters state 3. Landing, ledges, walls and map
 * borders all return it to state 1. jumpTarget is shared between the choice made in handleAi and
 * the velocity computed when state 2 ends.
 */
using UnityEngine;

/// <summary>
/// EnemyFrog.
/// </summary>
public class EnemyFrog : Enemy
{
    /// <summary>
    /// 遇到斜坡的高度差
    /// </summary>
    private Vector3 height = new Vector3(0, -10, 0);
    private Vector3 low = new Vector3(0, 0, 0);
    /// <summary>
    /// Seconds spent resting in state 1, accumulated from the fixed timer. Cleared when a jump
    /// starts or a ledge interrupts one.
    /// </summary>
    public float breakTime;
    /// <summary>
    /// Rest length before each jump, set to 1 s by reset.
    /// </summary>
    public float breakTimer;

    private float addTime = 0.03f;
    public Vector3 t1;
    public Vector3 t2;
    public Vector3 t3;

    private Vector3 currentAngle;
    private float journeyTime;
    /// <summary>
    /// Set to the player for an attack jump or to this frog for a jump in place; read when state 2
    /// ends.
    /// </summary>
    private Entity jumpTarget;
    private bool needShake;

    private int paramDirect = 1;

    public EnemyFrog() : base()
    {
        
    }

    public override void reset()
    {
        currentAnimationName = "EnemyFrog";

        base.reset();

        this.gravity = 1;
        this.isIgnorePlayerHitBySelf = false;
        this.isIgnorePlayerInteractive = true;
        this.isIgnoreThisHitByPlayer = false;
        this.weight = 0;
        this.airborne = false;
        this.state = 1;
        this.damage = 1;
        this.breakTime = 0;
        this.breakTimer = 1f;
        this.moveDir.x = this.scaleX = 1;
        this.maxVel = 1;
        // Handlers are removed before being added, so repeated resets leave exactly one
        // subscription each. One method serves ledge, wall and map-border events alike.
        this.onLedge -= Entity_onLedge;
        this.onCollideLeft -= Entity_onLedge;
        this.onCollideRight -= Entity_onLedge;

        this.onMapBorderLeft -= Entity_onLedge;
        this.onMapBorderRight -= Entity_onLedge;

        this.onLedge += Entity_onLedge;
        this.onCollideLeft += Entity_onLedge;
        this.onCollideRight += Entity_onLedge;

        this.onMapBorderLeft += Entity_onLedge;
        this.onMapBorderRight += Entity_onLedge;
        this.onCollideDown -= this.EnemyFrog_onCollideDown;
        this.onCollideDown += this.EnemyFrog_onCollideDown;
        this.isIntPos = false;
        this.isTestTile = true;
        this.dieAnimationIndex = 2;
        this.journeyTime = 0;
    }

    /// <summary>
    /// Any landing ends the jump and returns to the resting state.
    /// </summary>
    private void EnemyFrog_onCollideDown(Entity entity = null)
    {
        if (this.state != 1)
        {
            this.state = 1;
        }
    }

    public override void handleAi(float dt)
    {
        base.handleAi(dt);
        if (alive && this.state == 1)
        {
            // The frog stands still while resting. Horizontal speed comes only from calJumpVel.
            this.xVel = 0;
            this.breakTime += Game.Instance.fixedTimer.dt;
            if (this.breakTime >= this.breakTimer)
            {
                if (this.isInCanAttackRange)
                {
                    //一定会攻击
                    this.breakTime = 0;
                    TurnToAttackState();
                }
                else
                {
                    //自己跳
                    this.breakTime = 0;
                    TurnToJumpSelfState();
                }
            }
        }
    }

    public override void handleMovement(float dt)
    {
        base.handleMovement(dt);
    }

    private void TurnToAttackState()
    {
        jumpTarget = Game.Instance.player;
        FaceToPlayer(0, Game.Instance.player);
        state = 4;
    }

    private void TurnToJumpSelfState()
    {
        jumpTarget = this;
        state = 2;
    }

    /// <summary>
    /// Solves for a jump that peaks 32 units above the higher of the frog and the target, then
    /// lands on the target. With gravity 1, the frog at y 0 and the target at (90, 20): the peak is
    /// 52, yVel = sqrt(104) ≈ 10.2, rise ≈ 10.2, fall = sqrt(2·32) = 8, and xVel = 90 / 18.2 ≈ 4.9.
    /// </summary>
    private void calJumpVel(Vector3 objVec)
    {
        float peakY = objVec.y > this.y ? objVec.y + 32 : this.y + 32;
        float dy = peakY - this.y;
        this.yVel = Mathf.Sqrt(dy * 2 * this.gravity);
        var riseTime = this.yVel / this.gravity;

        float fallDy = peakY - objVec.y;
        var fallTime = Mathf.Sqrt(fallDy * 2 / this.gravity);

        float dx = (objVec.x) - this.x;
        this.xVel = dx / (riseTime + fallTime);
    }

    public override void doSthWhenStateEnd()
    {
        base.doSthWhenStateEnd();
        if (alive)
        {
            if (this.state == 4)
            {
                this.state = 2;
            }
            else if (this.state == 2)
            {
                // The target point is lifted 20 units above the target transform before solving
                // the arc.
                this.calJumpVel(jumpTarget.transform.position + new Vector3(0, 20, 0));
                this.state = 3;
            }
        }
    }

    private void Update()
    {
    }

    public override void applyTransform()
    {
        base.applyTransform();
    }

    public void Entity_onLedge(Entity entity = null)
    {
        // Reverses facing and walking direction together. If the frog was mid-attack or mid-jump,
        // it also drops straight back to resting with a fresh rest timer.
        this.scaleX *= -1;
        this.moveDir.x = this.scaleX;
        if (this.state != 1)
        {
            this.breakTime = 0;
            this.state = 1;
        }
    }
}
