/*
 * Configures a large 316 by 186 hit box shown with the "hammerRangeEffect" sprite at 5 times
 * scale. It hits enemies for the player's Damage over 0.5 seconds while shaking in place around
 * the owner's position at spawn.
 */
using UnityEngine;

public class ProjectilePlayerHammerRange : SimpleProjectile
{
	public override void abs_resetProjectileConfig ()
	{
		config = new SimpleProjectileConfig ();
        config.singleSpriteName = "hammerRangeEffect";
        config.aniName = string.Empty;
		config.testWall = false;
        config.collisionDie = false;
		config.damageValue = Game.Instance.player.Damage;
		config.duration = 0.50f;
		config.testEntityType = new[]{ TestEntityType.ENEMY };
		config.isDieWhenAniEnd = false;
		config.gravity = 0f;
		config.isIgnoreOwnerScaleX = false;
		config.dirX = owner.scaleX > 0 ? 1 : -1;
		config.disappearMode = ProjectileDisappearType.HitCheckAll;
		config.hitCountLimit = 1;
		config.dieEffectName = string.Empty;
        config.ignorePlatformCollisions = false;
		config.boxColliderCenter = new Vector2 (0f, 0f);
		config.boxColliderSize = new Vector2 (316, 186);
		config.effectScale = 5.0f;
		config.isIgnoreGravityScaleY = false;
		alpha = 1f;
		// Stores the owner's position once here, so the box stays around this point even if the
		// owner moves afterward.
		ox = owner.x;
		oy = owner.y;
	}

	public override void reset ()
	{
		base.reset ();
	}

	private float ox;
	private float oy;

	public override void handleMovement (float dt)
	{
		// base.handleMovement runs first, and its position change is then overwritten; each frame
		// x and y land within 2 units of the stored point.
		base.handleMovement (dt);
		x = ox + CustomTools.RandomRange(-2, 2);
		y = oy + CustomTools.RandomRange(-2, 2);
	}
}
