/*
 * Configures a one-frame 30 by 30 player hit box with the "hammerEffect_1" sprite, placed ahead of
 * and below the owner. On die it leaves behind a copy of that sprite, which fades out over 0.6
 * seconds and is then destroyed.
 */
using UnityEngine;

public class ProjectilePlayerHammerRect : SimpleProjectile
{
	public override void abs_resetProjectileConfig ()
	{
		config = new SimpleProjectileConfig ();
		isSingleFrame = true;
		config.singleSpriteName = "hammerEffect_1";
		config.testWall = false;
        config.collisionDie = false;
		config.dieParticleTypes = FXParticleTypes.None;
		// Adds 1 damage when the player's horizontal speed is at least 3 in either direction.
		config.damageValue = Game.Instance.player.Damage + (Mathf.Abs (Game.Instance.player.xVel) >= 3f ? 1 : 0);
		config.duration = 0.2f;
		config.isPlayer = true;
		config.testEntityType = new[]{ TestEntityType.ENEMY, TestEntityType.GEAR };
		config.gravity = 0f;
		config.effectScale = 1f;
		config.dirX = owner.scaleX > 0 ? 1 : -1;
		config.boxColliderCenter = new Vector2 ();
		config.boxColliderSize = new Vector2 (30, 30);
		// Places the box 16 units toward the facing side plus twice the owner's xVel, and 16 units
		// down; an owner at (50, 100) with scaleX 1 and xVel 3 gives (72, 84).
		config.forcePos = new Vector2 (owner.x + owner.scaleX * 16f + owner.xVel * 2f, owner.y - 16f);
		gravity = config.gravity;
		xVel = 0f;
		yVel = 0f;
		isIntPos = false;
		config.hitCountLimit = 1;
		config.disappearMode = ProjectileDisappearType.HitCheckAll;
	}

	public override void die ()
	{
		base.die ();
		// The after-image uses this projectile's local position, sprite collection and scale, so
		// it stays visible where the hit happened after base.die.
		var main = Game.Instance.fxManager.emitSingleClipSprite ("hammerEffect_1", currentSprite.Collection,
			          transform.localPosition.x, transform.localPosition.y);
		main.scale = new Vector3 (scaleX, scaleY, 1);
		// Destroying the emitted object when the tween completes removes it once its alpha reaches
		// 0.
		LeanTween.alphaTK2dSprite (main.gameObject, 0f, 0.6f).setOnComplete (() => {
			Destroy(main.gameObject);
		}).setEase(LeanTweenType.easeInSine);
	}

	public override void reset ()
	{
		base.reset ();
	}
}
