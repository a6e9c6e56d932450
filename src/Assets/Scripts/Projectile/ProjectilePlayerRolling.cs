/*
 * Builds a faded 30 by 30 player hit box that sits 10 units from the owner on the side given by
 * rotation. It pushes a further 10 units out while fading over 0.5 seconds and then dies. It also
 * subscribes on reset to the owner's action state changes and dies shortly after any such change;
 * die and OnDestroy drop that subscription.
 */
using UnityEngine;
using System;

public class ProjectilePlayerRolling : SimpleProjectile
{
	public override void abs_resetProjectileConfig ()
	{
		config = new SimpleProjectileConfig ();
		isSingleFrame = true;
		config.singleSpriteName = "swordEffect";
		config.testWall = false;
        config.collisionDie = false;
        // Offsets start at 0; the tweens started in ReadyToShoot drive them, and handleMovement
        // adds them each frame.
        offsetX = 0f;
		offsetY = 0f;
		config.dieParticleTypes = FXParticleTypes.None;
		config.damageValue = Game.Instance.player.Damage + (Mathf.Abs (Game.Instance.player.xVel) >= 3f ? 1 : 0);
		config.duration = Int32.MaxValue;
		config.isPlayer = true;
		config.testEntityType = new[]{ TestEntityType.ENEMY, TestEntityType.GEAR };
		config.gravity = 0f;
		config.effectScale = 1f;
		config.dirX = 1;
		config.boxColliderCenter = new Vector2 ();
		config.boxColliderSize = new Vector2 (30, 30);
		config.forcePos = new Vector2 (owner.x, owner.y);
		gravity = config.gravity;
		xVel = 0f;
		yVel = 0f;
		isIntPos = false;
		alpha = 0.6f;
		config.hitCountLimit = 1;
		config.disappearMode = ProjectileDisappearType.HitCheckAll;
	}

	public override void handleMovement (float dt)
	{
		// The position is rebuilt from the owner each frame, so the box follows the owner.
		// Rotation is compared exactly, so any value other than 90, 0 or -90, such as 180, takes
		// the left-hand branch.
		base.handleMovement (dt);
		if (rotation == 90) {
			x = owner.x;
			y = owner.y + 10f;
		} else if (rotation == 0) {
			x = owner.x + 10f;
			y = owner.y;
		} else if (rotation == -90f) {
			x = owner.x;
			y = owner.y - 10f;
		} else {
			x = owner.x - 10f;
			y = owner.y;
		}
		// With rotation 0 and owner.x 200, x moves from 210 to 220 as offsetX tweens from 0 to 10.
		x += offsetX;
		y += offsetY;
	}

	public override void ReadyToShoot ()
	{
		base.ReadyToShoot ();
		// Each branch tweens only the offset on the axis that handleMovement uses for that
		// rotation, signed to match the side, and calls die when the 0.5 second tween completes.
		if (rotation == 90) {	
			LeanTween.value (gameObject, updateOffsetY, 0f, 10f, 0.5f).setOnComplete (die);
		} else if (rotation == 0) {
			LeanTween.value (gameObject, updateOffsetX, 0f, 10f, 0.5f).setOnComplete (die);
		} else if (rotation == -90f) {
			LeanTween.value (gameObject, updateOffsetY, 0f, -10f, 0.5f).setOnComplete (die);
		} else {
			LeanTween.value (gameObject, updateOffsetX, 0f, -10f, 0.5f).setOnComplete (die);
		}
		// The fade from 0.6 to 0 runs alongside the offset tween over the same 0.5 seconds.
		LeanTween.value (gameObject, 
			(alpha) => {	this.alpha = alpha; }
			, 0.6f, 0f, 0.5f
		);
	}

	private float offsetX;
	private float offsetY;

	private float originX;
	private float originY;

	private void updateAlpha (float val)
	{
		alpha = val;
	}

	private void updateOffsetX (float val)
	{
		offsetX = val;
	}

	private void updateOffsetY (float val)
	{
		offsetY = val;
	}

	public override void reset ()
	{
		base.reset ();
		// Removing before adding keeps a single subscription when reset runs again on the same
		// owner.
		owner.RemoveListener (REvent.ENTITY_ACTION_STATE_CHANGE, onOwnerStateChange);
		owner.AddListener (REvent.ENTITY_ACTION_STATE_CHANGE, onOwnerStateChange);
	}

	public override void die ()
	{
		base.die ();
		owner.RemoveListener (REvent.ENTITY_ACTION_STATE_CHANGE, onOwnerStateChange);
	}

	private void OnDestroy(){
		owner.RemoveListener (REvent.ENTITY_ACTION_STATE_CHANGE, onOwnerStateChange);
	}
	private void onOwnerStateChange (REvent evt)
	{
		// Any owner state change ends this projectile by handing die to TimemachineMng with 0.1f,
		// instead of calling die during the event.
		TimemachineMng.Instance.pushTimeMachine (0.1f, () => {
			die ();
		});
	}
}
