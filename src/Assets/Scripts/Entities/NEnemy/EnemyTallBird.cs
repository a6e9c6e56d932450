/*
 * Walking enemy that turns around at ledges, walls and map borders, and stops to shoot while the
 * player is in its watch range. handleAi picks state 1 (walk) or state 2 (stand), and
 * handleMovement turns that state into xVel. An animation event named emitProjectile fires a
 * ProjectileTallBirdBullet.
 */
using UnityEngine;

public class EnemyTallBird : Enemy
{
	public EnemyTallBird ()
	{
	}

	public override void reset ()
	{
		currentAnimationName = "EnemyTallBird";
		
		base.reset ();

		gravity = 1;
		airborne = false;
		state = 1;

		xVel = 3;
		// Each handler is removed before being added, so repeated resets do not subscribe it
		// twice.
		onLedge -= Entity_onLedge;
		onLedge += Entity_onLedge;
		baseVel = 1;

		onCollideLeft -= Entity_onLedge;
		onCollideRight -= Entity_onLedge;
		onMapBorderLeft -= Entity_onLedge;
		onMapBorderRight -= Entity_onLedge;

		onCollideLeft += Entity_onLedge;
		onCollideRight += Entity_onLedge;
		onMapBorderLeft += Entity_onLedge;
		onMapBorderRight += Entity_onLedge;

		damage = 1;
		isIntPos = false;

		shootPointOffset = new Vector3 (10f, 9);
		dieAnimationIndex = 3;

		currentAnimation.AnimationEventTriggered = triggerCallback;
	}


	public void Entity_onLedge (Entity entity = null)
	{		
		scaleX *= -1;
		// moveDir.x follows the flipped facing, e.g. scaleX 1 becomes -1 and so does moveDir.x.
		moveDir.x = scaleX;
	}

	protected override void triggerCallback (tk2dSpriteAnimator animator, tk2dSpriteAnimationClip clip, int triggerIndex)
	{
		switch (clip.frames [triggerIndex].eventInfo) {
		case "emitProjectile":
			
			Game.Instance.fxManager.emitNewSimpleProjectileByT<ProjectileTallBirdBullet> (this, true).ReadyToShoot ();

			break;
		default:
			break;
		}
		;

	}

	private void TallBird_onLedgeCollideRight (Entity entity = null)
	{
		scaleX = -1;
	}

	private void TallBird_onLedgeCollideLeft (Entity entity = null)
	{
		scaleX *= -1;
	}

	public override void rebuildAnimationClip ()
	{
		base.rebuildAnimationClip ();

	}

	public override void handleAi (float dt)
	{

		if (isInWatchRange) {
			state = 2;
		} else {
			state = 1;
		}

	}

	public void updateX (float val)
	{
		x = val;
	}

	public void updateY (float val)
	{
		y = val;
	}

	public override void handleAnimation (float dt)
	{
		base.handleAnimation (dt);
	}

	public override void handleMovement (float dt)
	{
		if (state == 1) {
			// This replaces the xVel of 3 set in reset, e.g. scaleX -1 and baseVel 1 give -1.
			xVel = scaleX * baseVel;
		} else if (state == 2) {
			xVel = 0;
		}
		base.handleMovement (dt);
	}
}
