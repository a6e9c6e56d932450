/*
 * Configures the player's bomb blast area: a 46 by 46 smoke hit box that deals the player's damage
 * to enemies and gear, with a hit count limit of 1. It is set to die when its animation ends and
 * has a 0.3-second duration.
 */
using UnityEngine;

public class ProjectilePlayerBombRange : SimpleProjectile
{
	public override void abs_resetProjectileConfig()
	{
		config = new SimpleProjectileConfig();
		config.aniName = "bigSmoke04";
		config.testWall = false;
		config.collisionDie = false;
		config.damageValue = Game.Instance.player.Damage;
		config.duration = .3f;
		config.testEntityType = new TestEntityType[]{ TestEntityType.ENEMY, TestEntityType.GEAR };
		config.isDieWhenAniEnd = true;
		config.gravity = 0;
		config.effectScale = 1.0f;
		config.dieParticleTypes = FXParticleTypes.None;
		config.isIgnoreOwnerScaleX = true;
		config.dirX = owner.scaleX > 0 ? 1 : -1;

		config.disappearMode = ProjectileDisappearType.HitCheckAll;
		config.hitCountLimit = 1;
		config.dieEffectName = string.Empty;
		config.isFollowParentLive = false;
		config.ignorePlatformCollisions = false;
		config.boxColliderCenter = new Vector2(0, 0);
		config.boxColliderSize = new Vector2(46, 46);
	}

	public override void reset()
	{
		base.reset();
	}
}
