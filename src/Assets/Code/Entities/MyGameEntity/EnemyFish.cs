/*
 * A horizontally moving flying enemy. reset wires wall and map-border events to handlers that
 * change scaleX, and handleMovement turns scaleX into velocity while the fish is in state 1. The
 * other state-3 helpers record the player's x or set velocity and flags directly.
 */
using UnityEngine;

/// <summary>
/// EnemyFish.
/// </summary>
public class EnemyFish : Enemy
{
	public bool isAttacking;

	/// <summary>
	/// Holds the player's x at the moment startSlide runs.
	/// </summary>
	private float objPosX;

	public EnemyFish() : base()
	{

	}

	public override void reset()
	{
		currentAnimationName = "EnemyFish";

		base.reset();

		this.gravity = 0;
		this.airborne = true;
		this.state = 1;
		this.xVel = 1.0f;
		this.baseVel = 1;

		// Each handler is removed before it is added. Reset can run many times on the same object,
		// and this keeps one subscription per event instead of stacking a duplicate on each reset.
		this.onCollideLeft -= this.TallBird_onLedgeCollideLeft;
		this.onCollideRight -= this.TallBird_onLedgeCollideRight;
		this.onMapBorderLeft -= this.TallBird_onLedgeCollideLeft;
		this.onMapBorderRight -= this.TallBird_onLedgeCollideRight;

		this.onCollideLeft += this.TallBird_onLedgeCollideLeft;
		this.onCollideRight += this.TallBird_onLedgeCollideRight;

		this.onMapBorderLeft += this.TallBird_onLedgeCollideLeft;
		this.onMapBorderRight += this.TallBird_onLedgeCollideRight;

		this.damage = 1;
		this.isIntPos = false;
		this.dieAnimationIndex = 2;
        this.currentAnimation.AnimationEventTriggered = triggerCallback;

		this.isIgnorePlayerHitBySelf = false;
		this.isIgnorePlayerInteractive = true;
		// Only in state 1 does velocity follow facing. In other states, xVel keeps whatever was
		// last set, for example by updateXVel.
		this.isIgnoreThisHitByPlayer = false;
	}

	/// <summary>
	/// This empty override makes the fish ignore all animation events.
	/// </summary>
	protected override void triggerCallback(tk2dSpriteAnimator animator, tk2dSpriteAnimationClip clip, int triggerIndex)
	{
	}

	private void TallBird_onLedgeCollideRight(Entity entity = null)
	{
		// Right-side hits always set scaleX to 1, while left-side hits flip whatever scaleX
		// currently is.
		this.scaleX = 1;
	}

	private void TallBird_onLedgeCollideLeft(Entity entity = null)
	{
		this.scaleX *= -1;
	}


	public override void rebuildAnimationClip()
	{
		base.rebuildAnimationClip();
	}

	public override void handleAi(float dt)
	{
		base.handleAi(dt);
	}

	private void startSlide()
	{
		this.state = 3;
		this.objPosX = Game.Instance.player.x;
	}

	private void afterSlide()
	{
		this.isAttacking = false;
	}

	private void updateXVel(float val)
	{
		this.xVel = val;
	}

	public void updateX(float val)
	{
		this.x = val;
	}

	public void updateY(float val)
	{
		this.y = val;
	}

	public override void handleAnimation(float dt)
	{
		base.handleAnimation(dt);
	}

	public override void handleMovement(float dt)
	{
		if (this.state == 1)
		{
			// The velocity is the opposite of scaleX, so scaleX = 1 moves the fish at -1 and
			// scaleX = -1 moves it at +1.
			this.xVel = -this.scaleX * baseVel;
		}
		base.handleMovement(dt);
	}

}
