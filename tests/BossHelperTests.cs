using System.Collections.Generic;
using Xunit;

public class BossHelperTests : SceneTest
{
	[Fact]
	public void LinearSpectrumSweepsAWidthFourPeak ()
	{
		var values = new MagicSpectrumLinear (10).getSpectrumList (0.3f);
		Assert.Equal (new[]{ 0.75f, 1f, 0.75f, 0.5f, 0.25f, 0f, 0f, 0f, 0f, 0f }, Round (values));
	}

	[Fact]
	public void LinearDoubleSpectrumMirrorsItsPeak ()
	{
		var values = new MagicSpectrumLinearDouble (10).getSpectrumList (0.3f);
		Assert.Equal (new[]{ 0.75f, 1f, 0.75f, 0.5f, 0.25f, 0f, 0.25f, 0.5f, 0.75f, 1f }, Round (values));
	}

	[Fact]
	public void SinSpectrumStartsAtTheLastBarOnTheGameClock ()
	{
		var values = new MagicSpectrumSin (10).getSpectrumList (5f);
		Assert.Equal (1f, values [9], 2);
		Assert.Equal (0.75f, values [8], 2);
	}

	[Fact]
	public void TogetherSpectrumBlinksEverySecond ()
	{
		var spectrum = new MagicSpectrumTogether (5);
		Assert.All (spectrum.getSpectrumList (0.5f), v => Assert.Equal (0f, v));
		Assert.All (spectrum.getSpectrumList (0.6f), v => Assert.Equal (1f, v));
		Assert.Empty (new MagicSpectrumTogether (0).getSpectrumList (0.5f));
	}

	[Fact]
	public void StateRingKeysItsStates ()
	{
		var ring = new StateRing ();
		var first = new SingleStateInRing ();
		ring.addSingleState (1, first);
		ring.addSingleState (2, new SingleStateInRing ());
		Assert.Equal (1, first.key);
		Assert.Equal (2, ring.GetCount ());
		Assert.Null (ring.getSingleState (3));
		Assert.Same (first, ring.getSingleState (1));
		ring.Clear ();
		Assert.Equal (0, ring.GetCount ());
	}

	private static float[] Round (List<float> values)
	{
		return values.ConvertAll (v => (float)System.Math.Round (v, 2)).ToArray ();
	}
}
