/*
 * Spring gear: when the player lands on top, it enters State1, adds buff 13 and publishes its jump
 * speed in the shared static curSpringJumpSpeed. It returns to Normal once the frame reaches the
 * State1 zone's y value.
 */
using UnityEngine;

/// <summary>
/// 弹簧
/// </summary>
public class GearSpring:SimpleGear
{
	public int frameNumMax;
	public static float	curSpringJumpSpeed = 24;
	public float springJumpSpeed = 24;
	public static NewBuffConfig springJumpBuffConfig;

	public override void reset ()
	{
		base.reset ();
		isIgnorePlayerHitBySelf = true;

		state = EntityState.Normal;
		currentAnimationName = "GearSpring";
		if (paramConfig != null)
		{
			springJumpSpeed = NHelper.ParseFloat (paramConfig.stringParamArr [0]);
		}
		// Remove before adding so that repeated resets keep a single handler.
		onTopIn -= GearSpring_onTopIn;
		onTopIn += GearSpring_onTopIn;
	}

	private void GearSpring_onTopIn (Entity entity = null)
	{
		if (entity == Game.Instance.player)
		{
			state = EntityState.State1;
			entity.buffContainer.AddNewBuff (13);
			curSpringJumpSpeed = springJumpSpeed;
		}
	}

	public override void handleAnimation (float dt)
	{
		base.handleAnimation (dt);
		if (frame >= dicFrameZone [EntityState.State1].y)
		{
			state = EntityState.Normal;
		}
	}
}
