/*
 * Drives a fire projectile that either homes in on an entity or, when no entity is set, runs a
 * tweened attack loop around the player. In the loop, startAttack tweens x and y past the player,
 * its completion calls backToPlayerTop to tween to a point above the player, and that completion
 * calls actionCancelAttack, which counts passes and either starts the next dive or kills the
 * projectile on the third. Every tween runs on this GameObject, so the pause listener added in the
 * config reset freezes and resumes them together, and OnDestroy removes that listener.
 */
using UnityEngine;
public partial class ProjectileSnakeFire : SimpleProjectile {
    /// <summary>
    /// When set before ReadyToShoot, handleMovement homes on this entity each frame and the tween
    /// attack loop is not started.
    /// </summary>
    public Entity traceObj;
    /// <summary>
    /// Steering target for attractPlayer, switching between the player and the owner; cleared on
    /// each config reset.
    /// </summary>
    public MovieClip currentAttractObject;

    /// <summary>
    /// Vector from this projectile to currentAttractObject, recomputed on each attractPlayer call.
    /// </summary>
    private Vector3 offsetTrace;
    /// <summary>
    /// Pass counter: actionCancelAttack ends the projectile at 3 and attractPlayer at 5; zeroed in
    /// abs_resetProjectileConfig.
    /// </summary>
    private int countAttackNum = 0;

    public ProjectileSnakeFire()
    {
    }

    /// <summary>
    /// Duration and hit limit are int.MaxValue and wall, border and collision death are off,
    /// leaving the die() calls in handleMovement, actionCancelAttack and attractPlayer to end the
    /// flight.
    /// </summary>
    public override void abs_resetProjectileConfig ()
    {
        config = new SimpleProjectileConfig();
        config.aniName = "magefire";
        config.testWall = false;
        config.collisionDie = false;
        config.interval = 1;
        config.damageValue = 1;
        config.duration = int.MaxValue;
        config.isPlayer = false;
        config.hitCountLimit = int.MaxValue;

        config.gravity = 0;
        config.effectScale = 1.5f;

        config.mapBorderDie = false;

        config.dirX = 1;

        config.isDieWhenAniEnd = false;
        config.boxColliderCenter = new Vector2(0, -12);
        config.boxColliderSize = new Vector2(8, 8);
        config.testEntityType = new TestEntityType[1];
        config.dieParticleTypes = FXParticleTypes.None;
        config.disappearMode = ProjectileDisappearType.HitCheckAll;
        isIntPos = false;
        currentAttractObject = null;
        countAttackNum = 0;

        // The HasListener check stops repeated calls to this reset from registering
        // whenPauseChange more than once.
        if (!HasListener(REvent.GAME_PAUSE_CHANGE))
            AddListener(REvent.GAME_PAUSE_CHANGE, whenPauseChange);
    }

    /// <summary>
    /// Reads the first event argument as the paused flag: true pauses all LeanTween tweens on this
    /// GameObject and false resumes them.
    /// </summary>
    void whenPauseChange(REvent evt)
    {
        if((bool)evt.args[0])
        {
            LeanTween.pause(this.gameObject);
        }
        else
        {
            LeanTween.resume(this.gameObject);
        }
    }

    /// <summary>
    /// Moves a fifth of the remaining gap toward traceObj per call, ignoring dt, so the approach
    /// slows as it closes; a 100-unit gap becomes 80, then 64. Once the target is dead and within
    /// sqrt(50), about 7.07 units, it snaps onto the target and dies.
    /// </summary>
    public override void handleMovement(float dt)
    {
        if(this.traceObj != null)
        {
            Vector3 offset= new Vector3(traceObj.x, traceObj.y, 0) - new Vector3(this.x, this.y);
            x += offset.x / 5;
            y += offset.y / 5;
            if(!traceObj.alive && offset.sqrMagnitude <= 50)
            {
                this.x = traceObj.x;
                this.y = traceObj.y;
                die();
            } 
        }

    }

    /// <summary>
    /// The tween attack loop starts only when no homing target was set before this call.
    /// </summary>
    public override void ReadyToShoot ()
    {
        base.ReadyToShoot ();

        if(this.traceObj == null)
            readyToAttack();
    }

    private void readyToAttack()
    {
        startAttack();
    }

    /// <summary>
    /// Tweens to a point 50 units beyond the owner along the line from this projectile, taking
    /// 0.012 seconds per unit of distance to the owner, so 100 units takes 1.2 seconds; completion
    /// then counts a pass.
    /// </summary>
    void backToOwner()
    {
        Vector3 v0 = new Vector3(owner.x, owner.y);
        Vector3 curV = v0 - new Vector3(this.x, this.y);
        v0 = curV.normalized * 50 + v0;
        float sqrDis = curV.sqrMagnitude;
        float time = Mathf.Sqrt(sqrDis) * 0.6f / 50;

        LeanTween.value(this.gameObject, updateX, this.x, v0.x, time).setEase(LeanTweenType.easeInOutQuint);
        LeanTween.value(this.gameObject, updateY, this.y, v0.y, time).setOnComplete(actionCancelAttack).setEase(LeanTweenType.easeInOutQuint);
    }

    /// <summary>
    /// Targets 100 units above the player, but the duration uses the distance to the player itself,
    /// so from 50 units away the tween lasts 0.6 seconds whatever the real path length.
    /// </summary>
    void backToPlayerTop()
    {
        
        Entity player = Game.Instance.player;
        Vector3 v0 = new Vector3(player.x, player.y);
        Vector3 curV = v0 - new Vector3(this.x, this.y);
        v0 = new Vector3(0, 100, 0) + v0;
        float sqrDis = curV.sqrMagnitude;
        float time = Mathf.Sqrt(sqrDis) * 0.6f / 50;

        LeanTween.value(this.gameObject, updateX, this.x, v0.x, time).setEase(LeanTweenType.easeInOutQuint);
        LeanTween.value(this.gameObject, updateY, this.y, v0.y, time).setOnComplete(actionCancelAttack).setEase(LeanTweenType.easeInOutQuint);
    }


    /// <summary>
    /// Each return counts one pass; the third completed pass kills the projectile, earlier ones
    /// start the next dive.
    /// </summary>
    void actionCancelAttack()
    {
        countAttackNum++;
        if(countAttackNum >= 3)
        {
            this.die();
        }
        else
        {
            readyToAttack();
        }
    }

    /// <summary>
    /// Aims at the player's current position and overshoots by 80 units along that line; with the
    /// player 120 units away the path is 200 units and the tween lasts 2.4 seconds. If the
    /// projectile sits on the player the normalized direction is zero and it stays put.
    /// </summary>
    void startAttack()
    {
        Player player = Game.Instance.player;
        Vector3 dis = new Vector3(player.x, player.y) - new Vector3(this.x, this.y);
        Vector3 endPos =  dis + dis.normalized * 80 + new Vector3(this.x, this.y);

        float sqrDis = (endPos - new Vector3(this.x, this.y)).sqrMagnitude;
        float time = Mathf.Sqrt(sqrDis) * 0.6f / 50;
        // x and y get separate tweens with the same duration and easing so they stay in step; only
        // the y tween carries the completion callback, so the next step fires once.
        LeanTween.value(this.gameObject, updateX, this.x, endPos.x, time).setEase(LeanTweenType.easeInOutQuint);
        LeanTween.value(this.gameObject, updateY, this.y, endPos.y, time).setOnComplete(backToPlayerTop).setEase(LeanTweenType.easeInOutQuint);
    }

    void updateX(float val)
    {
        this.x = val;
    }

    void updateY(float val)
    {
        this.y = val;
    }

    void updateAttackPos(Vector3 vec3)
    {
        this.x = vec3.x;
        this.y = vec3.y;
    }

    /// <summary>
    /// Velocity-based steering: adds a unit vector toward currentAttractObject to xVel and yVel
    /// each call. It switches from player to owner once y is at or below 0, counting a pass, and
    /// back to the player within 10 units of the owner; reaching the owner after 5 passes stops it,
    /// snaps it there and kills it.
    /// </summary>
    private void attractPlayer(float dt, float traceRate = 20, bool limitSpeed = true)
    {
        if(this.currentAttractObject == null)
        {
            this.currentAttractObject = Game.Instance.player;
        }
        offsetTrace = new Vector3(this.currentAttractObject.x, this.currentAttractObject.y, 0) - new Vector3(this.x, this.y);
        if(this.currentAttractObject == Game.Instance.player && this.y <= 0)
        {
            this.currentAttractObject = this.owner;
            countAttackNum++;
        }
        else if(this.currentAttractObject == this.owner && offsetTrace.sqrMagnitude <= 100)
        {

            if(this.countAttackNum >= 5)
            {
                this.xVel = 0;
                this.yVel = 0;
                this.x = this.owner.x;
                this.y = this.owner.y;
                this.countAttackNum = 0;
                this.die();
                return;
            }
            this.currentAttractObject = Game.Instance.player;
        }
        Vector3 tNormalized = offsetTrace.normalized;
        this.xVel += tNormalized.x;
        this.yVel += tNormalized.y;


        if (limitSpeed)
        {
            Vector2 vec1 = new Vector2(this.xVel, this.yVel);
            // Caps speed at 6 while keeping direction; velocity (6, 8) has magnitude 10 and
            // becomes (3.6, 4.8).
            if(vec1.magnitude >= 6)
            {
                this.xVel = (vec1.normalized * 6).x;
                this.yVel = (vec1.normalized * 6).y;
            }
        }
    }

    /// <summary>
    /// Unregisters the pause handler so pause events stop reaching this destroyed projectile.
    /// </summary>
    void OnDestroy()
    {
        RemoveListener(REvent.GAME_PAUSE_CHANGE, whenPauseChange);
    }

}
