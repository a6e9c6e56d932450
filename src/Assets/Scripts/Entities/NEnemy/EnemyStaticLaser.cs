/*
 * Laser beam that appears in place, grows, pulses and then shrinks away through a chain of
 * LeanTween steps on its own game object. reset cancels any old tweens and sets up a beam that
 * hurts the player, cannot be hit and ignores tiles. after_reset starts the chain, which ends in
 * startDying and then die. A BossSkeletalMage owner is notified when the beam ends.
 */
using UnityEngine;

public class EnemyStaticLaser : Enemy
{
	public bool isGrowUp = false;
	private float liveClock;
	private float liveTimer;
	public int loopCount = 8;

	public EnemyStaticLaser ()
	{
	}

	public override void reset ()
	{
		currentAnimationName = "SingleFrame";
		base.reset ();

		isGrowUp = false;

		state = 1;
		gravity = 0;
		airborne = true;

		damage = 1;
		isIntPos = true;
		isSingleFrame = true;
		singleSpriteName = "projectile_laser_2";

		isIgnorePlayerHitBySelf = false;
		isIgnoreThisHitByPlayer = true;
		isIgnorePlayerInteractive = true;

		isTestTile = false;
		isTestGearTile = false;
		isTestPlayerTile = false;

		liveClock = 0;
		liveTimer = 4f;
		scaleY = 1;
		dieAnimationIndex = -1;
		particleType = FXParticleTypes.None;
		alpha = 1;

		LeanTween.cancel (gameObject);
	}


	public override void after_reset ()
	{
		base.after_reset ();

		scaleX = 0.2f;

		// Chain: scaleY goes from 1 to 20 in 0.5 s, then scaleX from 0.5 to 1.5 with overshoot in
		// 0.3 s. Then isGrowUp is set, and loopCount ping-pongs of 1.5 to 1.6 at 0.2 s each run
		// before startDying.
		LeanTween.value (gameObject, UpdateScaleY, 1, 20, 0.5f).setOnComplete (delegate() { 
			LeanTween.value (gameObject, UpdateScaleX, 0.5f, 1.5f, 0.3f).setEase (LeanTweenType.easeOutBack)
				.setOnComplete (delegate() { 		
					
					isGrowUp = true;
					LeanTween.value (gameObject, UpdateScaleX, 1.5f, 1.6f, 0.2f).setLoopPingPong ().setLoopCount (loopCount).setOnComplete (startDying);
				});;
		});
	}

	public void startDying ()
	{
		// Clears the pulse loop so it cannot keep writing scaleX while the shrink to 0 runs.
		LeanTween.cancel (gameObject);
		LeanTween.value (gameObject, UpdateScaleX, scaleX, 0, 0.3f)
			.setOnComplete (delegate() {
			
			if (owner != null && owner is BossSkeletalMage) {
				(owner as BossSkeletalMage).OnStaticLaserEnd ();
			}
			die ();
		});
	}

	void UpdateScaleY (float val)
	{
		scaleY = val;
	}

	void UpdateScaleX (float val)
	{
		scaleX = val;
	}

	public override void handleAi (float dt)
	{
		base.handleAi (dt);
	}

	public override void abs_afterDie ()
	{
		base.abs_afterDie ();
		isGrowUp = false;
		LetItGo ();
	}
}
