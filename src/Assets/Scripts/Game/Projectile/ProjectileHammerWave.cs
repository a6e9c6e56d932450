/*
 * Configures a zero-damage wave that hits the player with a hit count limit of 1 and applies buff
 * id 16. ReadyToShoot tweens its scale from 1 to 8 and its alpha from 1 to 0.5 over the two-second
 * duration.
 */
using UnityEngine;

public class ProjectileHammerWave : SimpleProjectile
{
	public override void abs_resetProjectileConfig ()
	{
		config = new SimpleProjectileConfig ();
		config.singleSpriteName = "wave 1";
		config.testWall = false;
		config.collisionDie = false;
		config.damageValue = 0;
		config.duration = 2f;
		config.testEntityType = new TestEntityType[]{ TestEntityType.PLAYER };
		config.isDieWhenAniEnd = false;
		config.gravity = 0;
		config.effectScale = 1;
		config.dieParticleTypes = FXParticleTypes.None;
		config.isIgnoreOwnerScaleX = true;
		config.dirX = owner.scaleX > 0 ? 1 : -1;
		config.disappearMode = ProjectileDisappearType.HitCheckAll;
		config.hitCountLimit = 1;
		config.dieEffectName = string.Empty;
		config.isPlayer = false;
		config.ignorePlatformCollisions = false;
		config.boxColliderCenter = new Vector2 (0, 0f);
		config.boxColliderSize = new Vector2 (16, 16);
		config.targetBuffList = new int[]{ 16 };
	}

	public override void reset ()
	{
		// Alpha goes back to 1 before the base reset, which undoes the 0.5 fade that ReadyToShoot
		// tweened on the previous use.
		alpha = 1;
		base.reset ();
		// When no RotateSpikeCollider is held, this adds one and a MeshCollider to the sprite's
		// object. Otherwise it destroys both, so successive resets switch these colliders on and
		// off.
		if (rotateSpikeColl == null) {
			rotateSpikeColl = currentSprite.gameObject.AddComponent<RotateSpikeCollider> ();
			currentSprite.gameObject.AddComponent<MeshCollider> ();
		} else {
			Destroy (rotateSpikeColl);
			Destroy (currentSprite.gameObject.GetComponent<MeshCollider> ());
		}
	}

	public override void ReadyToShoot ()
	{
		base.ReadyToShoot ();
		LeanTween.value (gameObject, updateScale, new Vector3 (1, 1), new Vector3 (8, 8), config.duration);

		LeanTween.value (gameObject, updateAlpha, 1, 0.5f, config.duration);
	}

	void updateAlpha (float val)
	{
		this.alpha = val;
	}

	void updateScale(Vector3 val)
	{
		scaleX = val.x;
		scaleY = val.y;
	}
}
