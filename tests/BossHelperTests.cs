/*
 * Checks the boss helpers by their output. Over 10 slots at 0.3, the linear spectrum peaks at slot
 * 1 and falls a quarter per slot, and the double one adds a mirrored peak at the last slot. The
 * together one blinks every slot from 0 at 0.5 to 1 at 0.6. The state ring keys each state it
 * files and gives null for any other key.
 */
using System.Collections.Generic;
using Xunit;

public class BossHelperTests : SceneTest
{
	[Fact]
	public void SpectrumsSweepMirrorSwingOnTheGameClockAndBlink ()
	{
		Assert.Equal (new[]{ 0.75f, 1f, 0.75f, 0.5f, 0.25f, 0f, 0f, 0f, 0f, 0f }, Round (new MagicSpectrumLinear (10).getSpectrumList (0.3f)));
		Assert.Equal (new[]{ 0.75f, 1f, 0.75f, 0.5f, 0.25f, 0f, 0.25f, 0.5f, 0.75f, 1f }, Round (new MagicSpectrumLinearDouble (10).getSpectrumList (0.3f)));
		// one frame of the game's clock, whatever dt it is given
		var swing = Round (new MagicSpectrumSin (10).getSpectrumList (5f));
		Assert.Equal (new[]{ 0.75f, 1f }, new[]{ swing [8], swing [9] });
		var together = new MagicSpectrumTogether (5);
		Assert.Equal (new[]{ 0f, 0f, 0f, 0f, 0f }, Round (together.getSpectrumList (0.5f)));
		Assert.Equal (new[]{ 1f, 1f, 1f, 1f, 1f }, Round (together.getSpectrumList (0.6f)));
		Assert.Empty (new MagicSpectrumTogether (0).getSpectrumList (0.5f));
	}

	[Fact]
	public void StateRingKeysItsStatesAndHasNoneForAMissingKey ()
	{
		var ring = new StateRing ();
		var first = new SingleStateInRing ();
		ring.addSingleState (1, first);
		Assert.Equal (1, first.key);
		Assert.Null (ring.getSingleState (3));
	}

	private static float[] Round (List<float> values)
	{
		return values.ConvertAll (v => (float)System.Math.Round (v, 2)).ToArray ();
	}
}
