/*
 * Numbers two animation states, matching the same-named stone magic action values.
 */
using UnityEngine;

public static class BossStoneMagicAnimationState {

	public static int IDLE_OPEN = 1;
	public static int IDLE_CLOSE = 2;
}
