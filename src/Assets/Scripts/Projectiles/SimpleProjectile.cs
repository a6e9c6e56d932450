/*
 * A projectile's life runs reset, then the emitter's edits to config, then ReadyToShoot, then
 * frames until die. reset clears the counters, has the subclass build a fresh config, and applies
 * it to sprite, physics and collider. ReadyToShoot places the shot and sets isShooting, without
 * which onEnterFrame does nothing. On each shooting frame the behaviors set velocity before the
 * base movement, then targets are tested and the duration clock runs. die acts once, spawning the
 * configured effects and child projectiles.
 */
using System.Collections.Generic;
using UnityEngine;

// a shot or hitbox: emitted by an owner, it flies for its duration and hurts the targets of its config
public abstract class SimpleProjectile : Entity
{
    public SimpleProjectileConfig config;
    public Vector3 emitPos;
    public int playerTag;
    public RotateSpikeCollider rotateSpikeColl;
    public bool isShooting;
    public EntityEvent onWallCollideLeft;
    public EntityEvent onWallCollideRight;

    protected float durationClock;
    protected int hitCount;
    protected int frameCount;
    /// <summary>
    /// The frameCount of each target's last hit, read against config.interval; reset empties it so
    /// the shot can hit again.
    /// </summary>
    private Dictionary<Entity, int> lastHitFrame = new Dictionary<Entity, int>();
    private List<EntityBehavior> behaviors = new List<EntityBehavior>();

    public abstract void abs_resetProjectileConfig();

    public override void reset()
    {
        currentAnimationName = "SingleFrame";
        base.reset();
        isShooting = false;
        durationClock = 0;
        hitCount = 0;
        frameCount = 0;
        lastHitFrame.Clear();
        // Config is built anew on every reset, so an emitter's edits to the previous one don't
        // carry over; applyConfig reads it, so it must come second.
        abs_resetProjectileConfig();
        applyConfig();
    }

    protected virtual void applyConfig()
    {
        if (!string.IsNullOrEmpty(config.aniName))
        {
            currentAnimationName = config.aniName;
            isSingleFrame = false;
        }
        else
        {
            currentAnimationName = "SingleFrame";
            isSingleFrame = true;
            singleSpriteName = config.singleSpriteName;
        }
        rebuildAnimationClip();
        currentSprite.scale = new Vector3(config.effectScale, config.effectScale, 1);
        currentSprite.enabled = config.isShowSprite;
        gravity = config.gravity;
        isTestTile = config.testWall;
        scaleX = config.isIgnoreOwnerScaleX ? 1 : config.dirX;
        // Null means enemies and gears; a new TestEntityType[1] is not null and holds PLAYER, the
        // enum's zero value.
        if (config.testEntityType == null)
        {
            config.testEntityType = new[] { TestEntityType.ENEMY, TestEntityType.GEAR };
        }
        // An explicit box size wins over realW/realH; with neither, the collider keeps its current
        // size.
        if (config.boxColliderSize != Vector2.zero)
        {
            selfCollider.center = config.boxColliderCenter;
            selfCollider.size = new Vector3(config.boxColliderSize.x, config.boxColliderSize.y, 1);
        }
        else if (config.realW > 0 || config.realH > 0)
        {
            selfCollider.center = new Vector3(config.realWOffset, 0);
            selfCollider.size = new Vector3(config.realW, config.realH, 1);
        }
    }

    public virtual void ReadyToShoot()
    {
        // A non-zero forcePos wins. Otherwise the shot goes to the owner's position plus
        // startPosOffset (plus an enemy's shootPointOffset), with x mirrored by facing: offset
        // (10,5) from an owner at (100,50) with negative scaleX gives (90,55).
        if (config.forcePos != Vector2.zero)
        {
            x = config.forcePos.x;
            y = config.forcePos.y;
        }
        else if (owner != null)
        {
            Vector3 offset = config.startPosOffset;
            var enemy = owner as Enemy;
            if (enemy != null)
            {
                offset += enemy.shootPointOffset;
            }
            x = owner.x + offset.x * (owner.scaleX < 0 ? -1 : 1);
            y = owner.y + offset.y;
        }
        // set down inside a wall or floor, a shot that lives on through collisions first steps out of it
        if (isTestTile && !config.collisionDie && isBlocked(shifted(Vector3.zero)))
        {
            stepOut();
        }
        emitPos = new Vector3(x, y);
        // the emitter may have changed config.damageValue since reset
        damage = Mathf.CeilToInt(config.damageValue);
        // isShooting opens onEnterFrame, so frame logic, hit tests and the duration clock start
        // only now.
        isShooting = true;
        applyTransform();
        Game.log("emit " + name + " at " + x + "," + y);
    }

    // to the nearest free place, at most one tile away
    private void stepOut()
    {
        Vector3[] dirs = { Vector3.up, Vector3.left, Vector3.right, Vector3.down };
        // Distances grow by one up to a tile's width, and each distance tries up, left, right,
        // down in that order, so a tie goes up. If nothing is free within that range, the shot
        // stays where it was.
        for (int distance = 1; distance <= Game.Instance.map.tileW; distance++)
        {
            foreach (var dir in dirs)
            {
                if (!isBlocked(shifted(dir * distance)))
                {
                    x += dir.x * distance;
                    y += dir.y * distance;
                    return;
                }
            }
        }
    }

    /// <summary>
    /// Keeps at most one behavior per type: an existing T (or subclass) is returned as is. A new
    /// one starts enabled and unstarted, so its start runs on the next handleMovement.
    /// </summary>
    public T AddEntityBehavior<T>() where T : EntityBehavior, new()
    {
        foreach (var behavior in behaviors)
        {
            if (behavior is T)
            {
                return (T)behavior;
            }
        }
        var added = new T();
        added.entity = this;
        added.enabled = true;
        behaviors.Add(added);
        return added;
    }

    public void EnableProjectileBehavior<T>(bool enable = true) where T : EntityBehavior
    {
        foreach (var behavior in behaviors)
        {
            if (behavior is T)
            {
                behavior.enabled = enable;
                // Clearing started, even when disabling, makes start run again once the behavior
                // is next enabled, so a re-enabled trace aims anew.
                behavior.started = false;
            }
        }
    }

    public override void onEnterFrame(float dt)
    {
        if (!isShooting)
        {
            return;
        }
        // Counts shooting frames only; interval spacing is measured in these.
        frameCount++;
        base.onEnterFrame(dt);
        // If the shot is no longer alive or not yet started after the base frame, nothing else
        // runs.
        if (!alive || !isStarted)
        {
            return;
        }
        // (a dead owner may be destroyed already, and a destroyed object equals null)
        if (config.isFollowParentLive && (object)owner != null && !owner.alive)
        {
            die();
            return;
        }
        testTargets();
        // A hit with collisionDie kills the shot inside testTargets, so the method stops before
        // counting time.
        if (!alive)
        {
            return;
        }
        // Counts seconds of the fixed timer, not the dt argument: with a 1/60 s step and duration
        // 2, the shot dies on the 120th counted frame.
        durationClock += Game.Instance.fixedTimer.dt;
        // within float rounding of a whole number of frames
        if (durationClock >= config.duration - 0.0001f)
        {
            die();
        }
        else if (config.mapBorderDie && isOffMap())
        {
            die();
        }
    }

    // the hitbox has left the map entirely
    private bool isOffMap()
    {
        Bounds b = selfCollider.bounds;
        var map = Game.Instance.map;
        // Edges count as outside: a box whose right side is exactly at 0 is off the map.
        return b.max.x <= 0 || b.min.x >= map.mapW || b.max.y <= 0 || b.min.y >= map.mapH;
    }

    public override void handleMovement(float dt)
    {
        // Behaviors run first so the velocities they set are in place for base.handleMovement. The
        // copy lets a behavior add behaviors during the loop.
        foreach (var behavior in behaviors.ToArray())
        {
            if (behavior.enabled)
            {
                if (!behavior.started)
                {
                    behavior.started = true;
                    behavior.start();
                }
                behavior.update(dt);
            }
        }
        base.handleMovement(dt);
    }

    protected override void onBlocked(int axis, float sign)
    {
        base.onBlocked(axis, sign);
        // Axis 0 is the horizontal one: a sign above zero fires onWallCollideRight, anything else
        // onWallCollideLeft.
        if (axis == 0)
        {
            fire(sign > 0 ? onWallCollideRight : onWallCollideLeft);
        }
        if (config.collisionDie)
        {
            die();
        }
    }

    /// <summary>
    /// Left empty: a projectile skips the base range and player-contact tests, and its hits come
    /// from testTargets only.
    /// </summary>
    protected override void testRanges()
    {
    }

    protected override void testPlayerContact()
    {
    }

    // the targets of config.testEntityType that the hitbox touches
    protected virtual void testTargets()
    {
        // hitCountLimit caps hits over the shot's whole life, not per frame.
        if (hitCount >= config.hitCountLimit)
        {
            return;
        }
        foreach (var target in getTargets())
        {
            if (!alive || hitCount >= config.hitCountLimit)
            {
                return;
            }
            if (target == this || target == owner || !target.alive || !overlaps(selfCollider.bounds, target.selfCollider.bounds))
            {
                continue;
            }
            int last;
            // A target hit before waits interval frames, or is never hit again when interval is 0
            // or less: with interval 10, a hit on frame 5 allows the next on frame 15.
            if (lastHitFrame.TryGetValue(target, out last) && (config.interval <= 0 || frameCount - last < config.interval))
            {
                continue;
            }
            lastHitFrame[target] = frameCount;
            hitCount++;
            hitTarget(target, target is Enemy);
            // HitCheckOnce ends the test after the first hit of this frame; HitCheckAll goes on
            // through the list.
            if (config.disappearMode == ProjectileDisappearType.HitCheckOnce)
            {
                return;
            }
        }
    }

    /// <summary>
    /// Scans every game entity on each call: a player needs PLAYER in the types, an enemy ENEMY, a
    /// SimpleGear GEAR. Entities of other kinds never qualify.
    /// </summary>
    private List<Entity> getTargets()
    {
        var targets = new List<Entity>();
        var types = new List<TestEntityType>(config.testEntityType);
        // isIgnoreThisHitByPlayer spares an enemy only from a player's shot (config.isPlayer or a
        // Player owner), but spares a gear from every shot.
        foreach (var entity in Game.Instance.entities)
        {
            // a player safe after a hit (Player.hit) is no target: shots pass through it
            if (entity is Player ? types.Contains(TestEntityType.PLAYER) && !((Player)entity).hit
                : entity is Enemy ? types.Contains(TestEntityType.ENEMY) && !((config.isPlayer || owner is Player) && entity.isIgnoreThisHitByPlayer)
                : entity is SimpleGear && types.Contains(TestEntityType.GEAR) && !entity.isIgnoreThisHitByPlayer)
            {
                targets.Add(entity);
            }
        }
        return targets;
    }

    protected virtual void hitTarget(Entity target, bool isEnemy)
    {
        // Damage comes first, then the buffs, then a collisionDie death, so a dying shot still
        // lands its buffs.
        target.takeHit(damage, false, false, this);
        if (config.targetBuffList != null)
        {
            foreach (var buffId in config.targetBuffList)
            {
                target.buffContainer.AddNewBuff(buffId);
            }
        }
        if (config.collisionDie)
        {
            die();
        }
    }

    public override void handleAnimation(float dt)
    {
        // a clip played once stays on its last frame
        if (config.isAniOnce && frame >= (int)getZone(state).y)
        {
            return;
        }
        base.handleAnimation(dt);
    }

    protected override void onAnimationPassEnd()
    {
        base.onAnimationPassEnd();
        if (config.isDieWhenAniEnd && alive)
        {
            die();
        }
    }

    public override void die()
    {
        // The alive guard makes repeat calls do nothing, so effects and child projectiles come out
        // only once.
        if (!alive)
        {
            return;
        }
        alive = false;
        Game.log(name + " die at " + x + "," + y);
        emitProjectileWhenDie();
        finishDie();
    }

    public virtual void emitProjectileWhenDie()
    {
        if (!string.IsNullOrEmpty(config.dieEffectName))
        {
            Game.Instance.fxManager.emitEffect(config.dieEffectName, x + config.dieEffectPosOffset.x, y + config.dieEffectPosOffset.y);
        }
        if (config.dieParticleTypes != FXParticleTypes.None)
        {
            // Emits ten particles, scaled by effectScale.
            Game.Instance.fxManager.emitParticles(new Vector2(x, y), config.effectScale, config.dieParticleTypes, 10);
        }
        if (config.dieProjectileList != null)
        {
            foreach (var id in config.dieProjectileList)
            {
                // Each id spawns a projectile of that type with the same owner; forcePos is set
                // before ReadyToShoot, which reads it to place the child at the death point.
                var projectile = Game.Instance.fxManager.emitNewSimpleProjectile(FxManager.projectileTypes[id], owner);
                projectile.config.forcePos = new Vector2(x, y);
                projectile.ReadyToShoot();
            }
        }
    }
}
