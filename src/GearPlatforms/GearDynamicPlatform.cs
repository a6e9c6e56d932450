using UnityEngine;

// a platform moving along its track
public class GearDynamicPlatform : SimpleGear
{
	public DecorPlatformTrack decorTrack;
	public EntityEvent onBottomIn;

	public GearDynamicPlatform ()
	{
	}

	protected void GearDynamicPlatform_onCollideDown (Entity entity = null)
	{
	}

	protected void GearDynamicPlatform_onCollideUp (Entity entity = null)
	{
	}

	protected void GearDynamicPlatform_onCollideLeft (Entity entity = null)
	{
	}

	protected void GearDynamicPlatform_onCollideRight (Entity entity = null)
	{
	}
}
