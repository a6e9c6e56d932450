/*
 * Numbers four skull animation states from 1 to 4, matching the same-named skull action values.
 */
using UnityEngine;

public static class BossSkullAnimationState {

	public static int IDLE = 1;
	public static int MOUTH = 2;
	public static int WARNING = 3;
	public static int SWING = 4;

}
