/*
 * Configures a short-lived, one-hit projectile with a 32-by-32 collider that dies on collision or
 * when its animation ends; each hit it lands also adds buff 15 to the player on top of the base
 * hit handling.
 */
using UnityEngine;

public partial class ProjectileZhangyuMozhi:SimpleProjectile
{
	public ProjectileZhangyuMozhi ()
	{
		
	}
	
	public override void abs_resetProjectileConfig ()
	{
        config = new SimpleProjectileConfig();
        config.aniName = "zhangyumozhi";

        config.testWall = false;
        config.collisionDie = true;
        config.damageValue = 1;
        config.duration = 1;
        config.isPlayer = false;

        config.gravity = 0;
        config.effectScale = 0.5f;

        config.dirX = 1;

        config.isDieWhenAniEnd = true;
        config.boxColliderCenter = Vector2.zero;
        config.boxColliderSize = new Vector2(32, 32);
        config.testEntityType = new TestEntityType[1];
        config.isFollowParentLive = false;

        config.hitCountLimit = 1;

        // Copies the config gravity of 0 onto the live gravity field so the two match from the
        // start.
        gravity = config.gravity;
    }

    /// <summary>
    /// Base hit handling runs first; the buff always goes to the player, whichever target was hit.
    /// </summary>
    protected override void hitTarget(Entity target, bool isEnemy)
    {
        base.hitTarget(target, isEnemy);
        Game.Instance.player.buffContainer.AddNewBuff(15);
    }

    public override void reset ()
    {
        base.reset ();
    }
}
