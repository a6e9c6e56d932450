/*
 * A flying enemy that ignores gravity and attacks in two tweened phases. When the player enters
 * watch range, handleAi calls startAttack, which raises the bird 30 units over 1.5 s. The tween's
 * completion then calls startDive, which sends the bird past the player's position, and the dive's
 * completion calls actionCancelAttack. Both phases are LeanTween value tweens bound to this
 * gameObject, so reset and abs_afterDie cancel them by that object. The isAttacking flag keeps
 * handleAi from starting a new attack until the dive finishes.
 */
using System;
using UnityEngine;

/// <summary>
/// EnemyFatBird.
/// </summary>
public class EnemyFatBird : Enemy
{
	/// <summary>
	/// Set by startAttack and cleared by actionCancelAttack, abs_afterDie or reset. While it is
	/// true, handleAi only keeps facing the player, so a rise-and-dive sequence never restarts
	/// midway.
	/// </summary>
	public bool isAttacking;

	public EnemyFatBird() : base()
	{

	}

	public override void reset()
	{
		currentAnimationName = "EnemyFatBird";

		base.reset();

		this.gravity = 0;
		this.airborne = true;
		this.state = 1;
		this.baseVel = 1;
		this.isTestTile = false;
		this.damage = 1;
		this.isIntPos = false;
		this.dieAnimationIndex = 3;

		this.currentAnimation.AnimationEventTriggered = triggerCallback;

		// Cancels any rise or dive tween still running on this object, so a reset bird does not
		// keep following an old path.
		LeanTween.cancel(this.gameObject);
		this.isInWatchRange = false;
		this.isAttacking = false;
	}

	protected override void triggerCallback(tk2dSpriteAnimator animator, tk2dSpriteAnimationClip clip, int triggerIndex)
	{
		String trigger = clip.frames[triggerIndex].eventInfo;
		switch (trigger)
		{
			// This animation event sets xVel to baseVel in the facing direction; for example, 1 *
			// -1 = -1 when scaleX is -1.
			case "addXForce":
				//全速飞行
				this.xVel = this.baseVel * this.scaleX;
				break;
		}
	}

	private void TallBird_onLedgeCollideRight(Entity entity = null)
	{
		this.scaleX = -1;
	}

	private void TallBird_onLedgeCollideLeft(Entity entity = null)
	{
		this.scaleX = 1;
	}

	public override void rebuildAnimationClip()
	{
		base.rebuildAnimationClip();
	}

	public override void handleAi(float dt)
	{
		if (this.isAttacking)
		{
			FaceToPlayer(32, null);
		}
		else if (this.isInWatchRange)
		{
			this.startAttack();
		}
		else
		{
			this.state = 1;
		}
	}

	private void startAttack()
	{
		this.isAttacking = true;
		Vector3 startPos = new Vector3(this.x, this.y);
		Vector3 endPos = startPos + Vector3.up * (30);
		// The rise ends at startDive, so the dive target is chosen from where the player is after
		// the 1.5 s climb, not where they were when it began.
		LeanTween.value(this.gameObject, this.updateFloatPos, startPos, endPos, 1.5f).setOnComplete(this.startDive);
		
	}

	private void updateRotate(float val)
	{
		this.rotation = val;
	}

	private void startDive()
	{
		var target = Game.Instance.player;

		Vector3 dir = new Vector3(target.x, target.y) - new Vector3(this.x, this.y);
		// The end point overshoots the player by 80 units along the line from the bird. For
		// example, with the player at offset (60, 80), dir has length 100, and endPos is the bird
		// plus (60, 80) + (48, 64) = (108, 144).
		Vector3 endPos = dir + dir.normalized * 80 + new Vector3(this.x, this.y);

		var deltaPos = (endPos - new Vector3(this.x, this.y));
		var dis = Mathf.Sqrt(deltaPos.sqrMagnitude);
		// The duration grows with distance at 0.6 s per 100 units, so the example's 180-unit dive
		// takes 1.08 s.
		var time = dis*0.6f / 100;
		LeanTween.value(this.gameObject, this.updateAttackPos, new Vector3(this.x, this.y), endPos, time).setOnComplete(this.actionCancelAttack).setEase(LeanTweenType.easeInOutQuint);
	}

	public override void abs_afterDie()
	{
		base.abs_afterDie();
		this.isAttacking = false;
		LeanTween.cancel(this.gameObject);
	}

	private void updateFloatPos(Vector3 vec3)
	{
		this.x = vec3.x;
		this.y = vec3.y;

		this.state = 1;
	}

	private void updateAttackPos(Vector3 vec3)
	{
		this.x = vec3.x;
		this.y = vec3.y;

		// State 2 is set only in the middle 60% of the dive's progress, and state 1 covers the
		// eased start and end.
		if (LeanTween.RatioPassed > 0.2f && LeanTween.RatioPassed < 0.8f)
		{
			this.state = 2;
		}
		else
		{
			this.state = 1;
		}
	}

	private void actionCancelAttack()
	{
		this.isAttacking = false;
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
		base.handleMovement(dt);
	}
}
