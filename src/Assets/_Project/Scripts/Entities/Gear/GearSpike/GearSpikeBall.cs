/*
 * Spike ball gear that patrols back and forth along one axis. reset reads speed, distance,
 * starting direction and ball type from the config parameters, then picks the sprite and
 * alignment. resetParamWithConfig turns those fields into a min/max range around the current
 * position, plus a starting velocity. Each frame, handleMovement lets the base class move the
 * ball, then reverses velocity once the ball leaves the range.
 */
using UnityEngine;

/// <summary>
/// 尖刺球
/// </summary>
public class GearSpikeBall:SimpleGear
{
	public int ballType = 1;//1:虎克球 2:地刺球
	[System.NonSerialized] public float startValue;
	[System.NonSerialized] public float endValue;
	public int firstDirY;
	public float yDistanceMaxGridNum;
	public float ySpeed;
	public int firstDirX;
	public float xDistanceMaxGridNum;
	public float xSpeed;
	[System.NonSerialized] public int dir;
	public Vector3 minPos;
	public Vector3 maxPos;
	public bool isStart;
	private float lastXVel;
	private float lastYVel;
	[System.NonSerialized] public bool isHit;

	public override void reset ()
	{
		currentAnimationName = "SingleFrame";
		isSingleFrame = true;
		base.reset ();
		baseVel = 1;

		if (paramConfig != null)
		{
			xSpeed = NHelper.ParseFloat (paramConfig.stringParamArr [0]);
			// Stored in world units: a value of 3 with tileW 32 gives 96.
			xDistanceMaxGridNum = NHelper.ParseFloat (paramConfig.stringParamArr [1]) * Game.Instance.map.tileW;
			firstDirX = NHelper.ParseInt (paramConfig.stringParamArr [2]);
			ySpeed = NHelper.ParseFloat (paramConfig.stringParamArr [3]);
			yDistanceMaxGridNum = NHelper.ParseFloat (paramConfig.stringParamArr [4]) * Game.Instance.map.tileH;
			firstDirY = NHelper.ParseInt (paramConfig.stringParamArr [5]);
			ballType = NHelper.ParseInt (paramConfig.stringParamArr [6]);
		}

		singleSpriteName = "GearSpikeBall " + ballType;
		if (ballType == 1)
		{
			alignType = new Vector2 (-1, -1);
		}
		else
		{
			alignType = new Vector2 (0, 0);
		}

		isIgnorePlayerHitBySelf = false;
		isIgnorePlayerInteractive = true;
		isIgnoreThisHitByPlayer = true;
		rebuildAnimationClip ();
		gravity = 0;
		airborne = true;

		state = EntityState.Normal;
		isTestTile = false;
		damage = 1;
		isIntPos = false;
	}

	// 重构动画
	public override void rebuildAnimationClip ()
	{
		base.rebuildAnimationClip ();
	}

	public override void resetInitPosition (int tileX, int tileY)
	{
		base.resetInitPosition (tileX, tileY);
		BoxCollider c = currentSprite.GetComponent<BoxCollider> ();
		if (c != null)
		{
			// Shrinks the hit box by 2 units in X and Y.
			c.size -= new Vector3 (2, 2);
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

	// 控制移动
	public override void handleMovement (float dt)
	{
		base.handleMovement (dt);

		// X takes precedence: with a nonzero xSpeed, y is never range-checked.
		if (xSpeed != 0)
		{
			if (x < minPos.x || x > maxPos.x)
			{
				// The flip comes after the base move, so the ball can pass the bound by up to one
				// step.
				xVel *= -1;
			}
		}
		else if (ySpeed != 0)
		{
			if (y < minPos.y || y > maxPos.y)
			{
				yVel *= -1;
			}
		}
	}

	public override void resetParamWithConfig ()
	{
		base.resetParamWithConfig ();

		Vector3 firstPos = gameObject.transform.position;
		// Far end of the path, e.g. firstDirX -1 with 96 units puts it 96 to the left, which then
		// becomes minPos below.
		Vector3 secondPos = gameObject.transform.position + new Vector3 (xDistanceMaxGridNum * firstDirX, yDistanceMaxGridNum * firstDirY);
		if (xSpeed != 0)
		{
			if (firstPos.x < secondPos.x)
			{
				minPos = firstPos;
				maxPos = secondPos;
			}
			else
			{
				minPos = secondPos;
				maxPos = firstPos;
			}
		}
		else if (ySpeed != 0)
		{
			if (firstPos.y < secondPos.y)
			{
				minPos = firstPos;
				maxPos = secondPos;
			}
			else
			{
				minPos = secondPos;
				maxPos = firstPos;
			}
		}

		// Velocity sign comes from the configured direction.
		xVel = xSpeed * firstDirX;
		yVel = ySpeed * firstDirY;
	}
}
