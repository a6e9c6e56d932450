/// <summary>
/// Named integer codes for the bat boss's action states, numbered 0 through 16 with no gaps or
/// repeats, so each name maps to one distinct value.
/// </summary>
public static class BossBatActionState
{
    public static int IDLE_NORMAL_STATIC = 0;
    public static int IDLE_CRAZY_STATIC = 1;
    public static int IDLE_NORMAL = 2;
    public static int IDLE_CRAZY = 3;
    public static int READY_FIREBALL = 4;
    public static int FIREBALL = 5;
    public static int RUSH = 6;
    public static int READY_FIREBALL_2 = 7;
    public static int FIREBALL_2 = 8;
    public static int READY_FENSHEN = 9;
    public static int START_FENSHEN = 10;
    public static int FENSHEN = 11;
    public static int TURN_CRAZY = 12;
    public static int AFTER_FENSHEN = 13;
    /// <summary>
    /// IDLE_NORMAL_SHORT takes 14, after the crazy-phase codes, not beside the other idle codes.
    /// </summary>
    public static int IDLE_NORMAL_SHORT = 14;
    public static int SINGLE_BAT_ATTACK = 15;
    public static int MULTY_BAT_ATTACK = 16;
}
