/*
 * Spider enemy that stays put while its sprite, not its entity position, is tweened down and back
 * by LeanTween in an endless ping-pong. A thread sprite stretches to match. reset reads a
 * direction, a distance in tiles and an optional speed from the config, starts the tween and hooks
 * the game pause event so the tween pauses and resumes with the game. updatePos receives each
 * tweened offset. die folds that offset into x and y, and abs_afterDie stops the tween and hides
 * the thread.
 */
using System;
using UnityEngine;

public class EnemySpider : Enemy
{

	private float startValue;
	private float endValue;
	private int dir;

	/// <summary>
	/// Thread sprite; updatePos scales it vertically and keeps it centred between the anchor and
	/// the spider.
	/// </summary>
	public tk2dSprite line;

	private int moveOffset;
	private float speed;

	private bool isPause = false;

	public EnemySpider ()
	{
	}


	public override void reset ()
	{
		currentAnimationName = "EnemySpider";
		
		startOffsetY = Game.Instance.map.tileH / 2;
		
		base.reset ();


		speed = Game.Instance.map.tileH;

		dir = NHelper.ParseInt (paramConfig.stringParamArr [0]);
		// Distance comes in tiles, e.g. param 3 with a tileH of 16 gives 48.
		moveOffset = NHelper.ParseInt (paramConfig.stringParamArr [1]) * Game.Instance.map.tileH;
		if (paramConfig.stringParamArr.Length > 2) {
			speed = NHelper.ParseInt (paramConfig.stringParamArr [2]);
		}
		xVel = 0;
		yVel = 0;

		if (dir == 1) {
			startValue = 0;
			endValue = -moveOffset;
		}

		// Seconds per leg of the ping-pong are the distance divided by speed, then halved, e.g. 48
		// / 16 * 0.5 = 1.5. Speed defaults to tileH unless a third param overrides it.
		var t = System.Math.Abs (endValue - startValue) / speed * 0.5f;

		// The tween starts only when none already runs on the sprite and the two ends differ, so a
		// repeated reset does not stack tweens.
		if (!LeanTween.isTweening (currentSprite.gameObject) && startValue != endValue) {
			LeanTween.value (currentSprite.gameObject, updatePos, Vector3.zero, new Vector3 (0, endValue), t)
				.setLoopPingPong ().setLoopCount (System.Int32.MaxValue);
		}

		gravity = 0;
		airborne = true;
		state = 1;
		dieAnimationIndex = 2;
		isTestTile = false;
		isTestPlayerTile = false;
		isTestGearTile = false;

		damage = 1;
		isIntPos = false;

		// Removing the handler first keeps a reused spider from holding it twice.
		Game.Instance.RemoveListener (REvent.GAME_PAUSE_CHANGE, onGamePauseChange);
		Game.Instance.AddListener (REvent.GAME_PAUSE_CHANGE, onGamePauseChange);
	}

	void onGamePauseChange (REvent evt)
	{
		if (Game.Instance.Paused) {
			LeanTween.pause (currentSprite.gameObject);
		} else {
			LeanTween.resume (currentSprite.gameObject);
		}

	}

	void updatePos (Vector3 pos)
	{
		pos.x = Mathf.RoundToInt (pos.x);
		pos.y = Mathf.RoundToInt (pos.y);
		currentSprite.transform.localPosition = pos + new Vector3 (0, -4);

		// For example, pos.y -48 gives yScale 3, and the thread is placed at y -24, halfway down.
		var yScale = System.Math.Abs (pos.y) / 16;

		line.scale = new Vector3 (1, yScale);

		showHitTextX = (int)currentSprite.transform.position.x;
		showHitTextY= (int)currentSprite.transform.position.y;
		line.transform.localPosition = new Vector3 (0, pos.y / 2, 0);
	}

	public override Vector2 getDiePosition ()
	{
		return currentSprite.transform.position;
	}

	public override void abs_afterDie ()
	{
		base.abs_afterDie ();
		LeanTween.cancel (currentSprite.gameObject);
		line.gameObject.SetActive (false);
	}

	public override void die ()
	{
		// The entity position never follows the tween, so the sprite offset is added here so the
		// spider dies where it is drawn.
		x += currentSprite.transform.localPosition.x;
		y += currentSprite.transform.localPosition.y;
		base.die ();
	}

	public override void rebuildAnimationClip ()
	{
		base.rebuildAnimationClip ();
	}



	public override void handleAi (float dt)
	{
	}

	public void updateX (float val)
	{
		x = val;
	}

	public void updateY (float val)
	{
		y = val;
	}


	void continueMove ()
	{
		isPause = false;
		LeanTween.resume (currentSprite.gameObject);
	}

	void OnDestroy ()
	{
		Game.Instance.RemoveListener (REvent.GAME_PAUSE_CHANGE, onGamePauseChange);
	}
}
