/*
 * Builds a short-lived player hit box shown with the "punchEffect" sprite. When shot, it fades out
 * and slides forward over 0.2 seconds and then calls die.
 */
using UnityEngine;

public class ProjectilePlayerBoxRect : SimpleProjectile
{
	public override void abs_resetProjectileConfig ()
	{
		config = new SimpleProjectileConfig ();
		isSingleFrame = true;
		config.singleSpriteName = "punchEffect";
		config.testWall = false;
        config.collisionDie = false;
		config.dieParticleTypes = FXParticleTypes.None;
		// Adds 1 to the player's Damage when the player's horizontal speed is at least 3 in either
		// direction; Damage 10 with xVel -3.5 gives 11.
		config.damageValue = Game.Instance.player.Damage + (Mathf.Abs (Game.Instance.player.xVel) >= 3f ? 1 : 0);
		config.duration = 0.2f;
		config.isPlayer = true;
		config.testEntityType = new[]{ TestEntityType.ENEMY, TestEntityType.GEAR };
		config.gravity = 0f;
		config.effectScale = 1f;
		config.dirX = owner.scaleX > 0 ? 1 : -1;
		config.boxColliderCenter = new Vector2 ();
		config.boxColliderSize = new Vector2 (16, 8);
		gravity = config.gravity;
		xVel = 0f;
		yVel = 0f;
		isIntPos = false;
		config.hitCountLimit = 1;
		config.disappearMode = ProjectileDisappearType.HitCheckAll;
	}

	public override void ReadyToShoot ()
	{
		// Cancels tweens already on this object first, so a fade or slide from an earlier shot
		// cannot keep running or call die on this one.
		LeanTween.cancel (gameObject);
		base.ReadyToShoot ();
		currentSprite.color = new Color (1, 1, 1, 1);
		LeanTween.value (gameObject, 
			(alpha) => {	this.alpha = alpha; }
			, 1f, 0f, 0.2f
		).setOnComplete (
			() => {
				die ();
			}
		);
		// Slides x 15 units toward the owner's facing side, starting from x at this call; x 100
		// with scaleX 1 ends at 115.
		LeanTween.value (gameObject, (val) => {
			x = val;
		}, x, x + owner.scaleX * 15f, 0.2f);
	}

	public override void reset ()
	{
		base.reset ();
	}
}
