/*
 * Gives each skull boss action state its own integer, from 1 for IDLE to 11 for CRAZY_SWING.
 */
using UnityEngine;

public static class BossSkullActionState {

	public static int IDLE = 1;
	public static int MOUTH = 2;
	public static int WARNING = 3;
	public static int SWING = 4;
	public static int SWING_END = 5;
	/// <summary>
	/// The four lowest values match the skull animation states of the same names.
	/// </summary>
	public static int FLY_ATTACK = 6;
	public static int FLY_IDLE = 7;
	public static int FLY_PRE = 8;
	public static int MOUTH_IDLE = 9;
	public static int SLEEP = 10;
	public static int CRAZY_SWING = 11;


}
