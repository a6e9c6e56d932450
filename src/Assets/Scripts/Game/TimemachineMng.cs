/*
 * Queues callbacks with a countdown in seconds. update subtracts dt from each and runs those that
 * reach zero; while paused it skips the ones marked stopWhenPaused. clear drops pending calls
 * without running them.
 */
using System;
using System.Collections.Generic;

// delayed calls on the game's clock
public class TimemachineMng
{
	private class TimeMachine
	{
		public float time;
		public Action callback;
		public bool stopWhenPaused;
	}

	public static TimemachineMng Instance = new TimemachineMng ();

	private List<TimeMachine> list = new List<TimeMachine> ();

	public void pushTimeMachine (float delay, Action callback, bool stopWhenPaused = true)
	{
		list.Add (new TimeMachine { time = delay, callback = callback, stopWhenPaused = stopWhenPaused });
	}

	public void update (float dt, bool paused)
	{
		// Loops over a copy, so a callback may push or clear entries without breaking the loop.
		foreach (var machine in list.ToArray ()) {
			if (paused && machine.stopWhenPaused) {
				continue;
			}
			machine.time -= dt;
			// within float rounding of a whole number of frames
			if (machine.time <= 0.0001f) {
				list.Remove (machine);
				machine.callback ();
			}
		}
	}

	public void clear ()
	{
		list.Clear ();
	}
}
