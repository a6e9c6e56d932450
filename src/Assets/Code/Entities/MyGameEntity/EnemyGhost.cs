/*
 * A patrolling ground enemy with a staged attack. In state 1 it walks at maxVel and turns at
 * ledges, walls and map borders. Once the player is in attack range, it stops, faces the player
 * and enters state 2. doSthWhenStateEnd then steps it through states 3, 4 and 5. Only during state
 * 3 does damageCollider hurt the player. In state 5 it waits blockTimer seconds before returning
 * to state 2 or 1, and hits coming from the side it is not facing deal no damage.
 */
using System;
using UnityEngine;

/// <summary>
/// EnemyGhost.
/// </summary>
public class EnemyGhost : Enemy
{
    /// <summary>
    /// Seconds spent in state 5, reset when the wait ends.
    /// </summary>
    private float blockTime;
    /// <summary>
    /// Length of the state-5 wait, set to 5 s by reset.
    /// </summary>
    public float blockTimer;
    public UnityEngine.BoxCollider damageCollider;

    public EnemyGhost() : base()
    {

    }

    public override void reset()
    {
        currentAnimationName = "EnemyGhost";

        base.reset();

        this.gravity = 1;
        this.isIgnorePlayerHitBySelf = false;
        this.isIgnorePlayerInteractive = true;
        this.isIgnoreThisHitByPlayer = false;
        this.airborne = false;
        this.state = 1;
        this.damage = 1;
        this.moveDir.x = this.scaleX = 1;
        this.maxVel = 1;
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
        this.blockTime = 0;
        this.blockTimer = 5;
    }

    /// <summary>
    /// Flips facing and walking direction together, so the next state-1 tick walks the other way.
    /// </summary>
    public void Entity_onLedge(Entity entity = null)
    {
        this.scaleX *= -1;
        this.moveDir.x = this.scaleX;
    }

    public override void handleAi(float dt)
    {
        base.handleAi(dt);
        if (state == 1)
        {
            if (isInCanAttackRange)
            {
                FaceToPlayer(16, Game.Instance.player);
                state = 2;
                this.xVel = 0;
            }
            else
            {
                // Velocity is recomputed every state-1 tick from moveDir, so a flip from
                // Entity_onLedge takes effect at once.
                xVel = maxVel * this.moveDir.x;
            }
        }

        if (state == 3)
        {
            // Hits are checked every AI tick while the ghost is in state 3 and the damage collider
            // overlaps the player.
            if (this.gameObject.activeSelf && !this.isIgnorePlayerHitBySelf)
            {
                if (this.damageCollider.bounds.Intersects(Game.Instance.player.selfCollider.bounds))
                {
                    if (Game.Instance.player.alive && !Game.Instance.player.hit)
                    {
                        if (soundOnHurtPlayer != String.Empty)
                        {
                            AudioManager.Instance.PlaySound(soundOnHurtPlayer, this.gameObject);
                        }
                    }
                    // Damage is the DMG attribute times playerCollisionMultiplier, rounded with
                    // Mathf.Round, which sends .5 to the even integer: 3 × 1.5 = 4.5 becomes 4.
                    // This call is made on overlap even when the hurt sound above is skipped.
                    Game.Instance.player.takeHit((int)Mathf.Round(AttrContainerGetter.getTotalAttrValue(AttrType.DMG) * this.playerCollisionMultiplier), false, false, this);
                }
            }
        }
        //当前状态堵住时间超过5秒
        else if (state == 5)
        {
            blockTime += Game.Instance.fixedTimer.dt;
            if (blockTime >= blockTimer)
            {
                blockTime = 0;
                // After the wait, it attacks again at once if the player is still in range.
                state = this.isInCanAttackRange ? 2 : 1;
            }
        }
    }

    /// <summary>
    /// Each state end advances 2 → 3 → 4 → 5. State 5 is left only by the timer in handleAi.
    /// </summary>
    public override void doSthWhenStateEnd()
    {
        if (state == 2)
        {
            state = 3;
        }
        else if (state == 3)
        {
            state = 4;
        } else if (state == 4)
        {
            state = 5;
        }
    }

    protected override void PlayHitSound()
    {
        // hasHitSound limits playback to once until the flag is cleared elsewhere.
        if (!hasHitSound)
        {
            hasHitSound = true;
            String soundName = PrefabConfigEnemy.hitSound;
            if (soundName == String.Empty)
            {
                soundName = "Hit_common_01";
            }

            // While in state 5, this sound replaces the configured or default one.
            if (state == 5)
            {
                soundName = "Tortoise_hit";
            }
            AudioManager.Instance.PlaySoundClipDirectly(soundName, this.gameObject, 0f);
        }
    }

    public override bool takeHit(int damage, bool isCritical = false, bool ignoreText = false, Entity damageFrom = null)
    {
        if (this.state == 5)
        {
            // In state 5, damage and the critical flag are cleared when the ghost's scaleX differs
            // from the player's. For example, ghost 1 and player -1 gives 0 damage. The hit is
            // still passed to the base implementation.
            if (this.scaleX != Game.Instance.player.scaleX)
            {
                damage = 0;
                isCritical = false;
            }
        }
        return base.takeHit(damage, isCritical, ignoreText, damageFrom);
    }
}
