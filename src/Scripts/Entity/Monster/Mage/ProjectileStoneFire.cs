/*
 * Configures a one-hit fire projectile that ends with its animation and is placed against the map
 * edge nearest the player. The config reset makes sure the sprite has a BoxCollider, reusing one
 * if present, then chooses a side wall or the floor from the player's position and sets forcePos
 * and rotation to match. reset restores full opacity before the base reset runs.
 */
using UnityEngine;
using Holoville.HOTween;
public partial class ProjectileStoneFire: SimpleProjectile
{
    public ProjectileStoneFire()
    {
        
    }

    public override void abs_resetProjectileConfig ()
    {
        config = new SimpleProjectileConfig();
        config.aniName = "fire03";
        config.testWall = false;
        config.collisionDie = false;
        config.damageValue = 1;
        config.testEntityType = new TestEntityType[1];
        config.isDieWhenAniEnd = true;
        config.gravity = 0;
        config.effectScale = 1f;
        config.dieParticleTypes = FXParticleTypes.None;

        config.isIgnoreOwnerScaleX = true;

        config.dirX = 1;
        config.disappearMode = ProjectileDisappearType.HitCheckAll;
        config.hitCountLimit = 1;
        config.dieEffectName = string.Empty;
        config.isPlayer = false;
        config.ignorePlatformCollisions = false;

        // A collider is looked up or added only when none is cached, so repeated resets never
        // stack BoxColliders on the sprite.
        if(this.selfCollider == null)
        {
            if(this.currentSprite.gameObject.GetComponent<BoxCollider>())
            {
                selfCollider = this.currentSprite.gameObject.GetComponent<BoxCollider>();
            }
            else
            {
                selfCollider = this.currentSprite.gameObject.AddComponent<BoxCollider>();
            }
        }
        // At player y of 88 or more it spawns 24 units in from the side wall of the player's half,
        // at the player's height, turned 90 or -90 degrees; below that it spawns 24 units up at
        // the player's x. With mapW 400 and the player at (250, 100), forcePos is (376, 100) and
        // rotation 90.
        if(Game.Instance.player.y >= 88)
        {
            if(Game.Instance.player.x > Game.Instance.map.mapW/2)
            {
                this.rotation = 90;
                this.config.forcePos = new Vector3(Game.Instance.map.mapW - 24, Game.Instance.player.y);
            }
            else
            {
                this.rotation = -90;
                this.config.forcePos = new Vector3(24, Game.Instance.player.y);
            }
        }
        else
        {
            this.rotation = 0;
            this.config.forcePos = new Vector3(Game.Instance.player.x, 24);
        }
    }

    public override void reset ()
    {
        this.alpha = 1;
        base.reset ();
    }

    public override void ReadyToShoot ()
    {
        base.ReadyToShoot ();
    }

    private void updateAlpha(float val)
    {
        this.alpha = val;
    }

    private void updateScale(Vector3 val)
    {
        this.scaleX = val.x;
        this.scaleY = val.y;
    }
}
