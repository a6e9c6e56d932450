/*
 * Builds an invisible 30 by 30 player hit box that handleMovement pins to the owner's position
 * each frame. It hits enemies and gear for the player's Damage plus a speed bonus, and its
 * duration is Int32.MaxValue. On reset it subscribes to the owner's action state changes and dies
 * shortly after any change; die and OnDestroy remove that subscription.
 */
using UnityEngine;
using System;

public class ProjectilePlayerSelfRect : SimpleProjectile
{
	public override void abs_resetProjectileConfig ()
	{
		config = new SimpleProjectileConfig ();
		isSingleFrame = true;
		config.singleSpriteName = "hammerEffect_1";
		config.testWall = false;
        config.collisionDie = false;
        config.isShowSprite = false;
		config.dieParticleTypes = FXParticleTypes.None;
		// Adds 1 damage when the player's horizontal speed is at least 3 in either direction;
		// Damage 10 with xVel 4 gives 11.
		config.damageValue = Game.Instance.player.Damage + (Mathf.Abs (Game.Instance.player.xVel) >= 3f ? 1 : 0);
		config.duration = Int32.MaxValue;
		config.isPlayer = true;
		config.testEntityType = new[]{ TestEntityType.ENEMY, TestEntityType.GEAR };
		config.gravity = 0f;
		config.effectScale = 1f;
		config.dirX = owner.scaleX > 0 ? 1 : -1;
		config.boxColliderCenter = new Vector2 ();
		config.boxColliderSize = new Vector2 (30, 30);
		config.forcePos = new Vector2 (owner.x, owner.y);
		gravity = config.gravity;
		xVel = 0f;
		yVel = 0f;
		isIntPos = false;
		config.hitCountLimit = 1;
		config.disappearMode = ProjectileDisappearType.HitCheckAll;
	}

	public override void handleMovement (float dt)
	{
		base.handleMovement (dt);
		x = owner.x;
		y = owner.y;
	}

	public override void reset ()
	{
		base.reset ();
		// Removing first keeps one subscription even if reset runs more than once.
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
		// Hands die to TimemachineMng with 0.1f rather than calling it directly inside the event.
		TimemachineMng.Instance.pushTimeMachine (0.1f, () => {
			die ();
		});
	}
}
