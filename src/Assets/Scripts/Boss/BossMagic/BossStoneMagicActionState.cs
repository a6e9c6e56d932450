/*
 * Gives each stone magic boss action state its own integer from 0 to 14, in idle, attack and dance
 * groups.
 */
using UnityEngine;

public static class BossStoneMagicActionState {

	/// <summary>
	/// Unlike the skull states, numbering here begins at 0.
	/// </summary>
	public static int IDLE_START = 0;
	public static int IDLE_OPEN = 1;
	public static int IDLE_CLOSE = 2;
	public static int IDLE_WARNING = 3;
	public static int IDLE_RELAX = 4;
	public static int IDLE_RELAX_1 = 5;
	public static int ATTACK_MAGIC_1 = 6;
	public static int ATTACK_MAGIC_2 = 7;
	public static int ATTACK_AXE_1 = 8;
	public static int ATTACK_AXE_2 = 9;
	public static int ATTACK_AXE_3 = 10;
	public static int ATTACK_FIRE_1 = 11;
	public static int ATTACK_FIRE_2 = 12;
	public static int ATTACK_CD = 13;
	public static int DANCE_MAGIC_1 = 14;

}
