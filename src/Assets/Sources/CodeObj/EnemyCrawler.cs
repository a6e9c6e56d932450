/*
 * An enemy that crawls along a surface whose gravity may point along either axis. When reset finds
 * paramConfig, it reads gravity direction, move direction, horizontal facing and rotation from six
 * integer strings. Each movement tick sets velocity along the axis across gravity to baseVel1
 * times moveDir. Reaching a ledge or wall runs Entity_onLedge, which sends it back the way it
 * came.
 */
using UnityEngine;
using System;

public class EnemyCrawler : Enemy {

    public bool isAttacking = false;

    [NonSerialized]
    public float baseVel1 = 0.5f;

    public EnemyCrawler()	: base()
	{
		
	}
    
    public override void reset()
    {
        currentAnimationName = "EnemyCrawler";
        base.reset();
        gravity = 1f;
        airborne = false;

        state = EntityState.IDLE;

        baseVel1 = 0.5f;
        // Removing both subscriptions first keeps repeated resets from adding the handler twice.
        onLedge -= Entity_onLedge;
        onWall -= Entity_onLedge;
        onLedge += Entity_onLedge;
        onWall += Entity_onLedge;

        damage = 1;

        isIntPos = false;

        isTestTile = true;
        shootPointOffset = new Vector3(10, 9);

        dieAnimationIndex = 2;

        currentAnimation.AnimationEventTriggered = triggerCallback;

        // Expects at least six entries in order: gravity x, gravity y, move x, move y, scaleX,
        // rotation; without paramConfig those values stay as they were.
        if (paramConfig != null)
        {
            gravityDir = new Vector3(NHelper.ParseInt(paramConfig.stringParamArr[0]), NHelper.ParseInt(paramConfig.stringParamArr[1])); 
            moveDir = new Vector3(NHelper.ParseInt(paramConfig.stringParamArr[2]), NHelper.ParseInt(paramConfig.stringParamArr[3]));
            scaleX = NHelper.ParseInt(paramConfig.stringParamArr[4]);
            rotation = NHelper.ParseInt(paramConfig.stringParamArr[5]);
        }
    }

    public override void handleMovement(float dt)
    {
        // Gravity along y means crawling along x: gravityDir (0,-1) with moveDir (1,0) gives xVel
        // 0.5. If both gravity components are nonzero, neither velocity is set here.
        if (gravityDir.x == 0)
        {
            xVel = baseVel1 * moveDir.x;
        }
        else if (gravityDir.y == 0)
        {
            yVel = baseVel1 * moveDir.y;
        }

        base.handleMovement(dt);
    }

    /// <summary>
    /// Shared by ledge and wall events: negating moveDir reverses the crawl, and scaleY is flipped.
    /// </summary>
    public void Entity_onLedge(Entity entity = null)
    {
        scaleY *= -1;

        moveDir = -moveDir;
    }

    #region override functions

    public override void rebuildAnimationClip()
    {
        base.rebuildAnimationClip();
    }

    private void updateXVel(float val)
    {
        xVel = val;
    }

    public void updateX(float val)
    {
        x = val;
    }

    public void updateY(float val)
    {
        y = val;
    }

    public override void handleAnimation(float dt)
    {
        base.handleAnimation(dt);
    }

    #endregion

    void cancelAttack()
    {
        state = EntityState.IDLE;
        isAttacking = false;
    }
}
