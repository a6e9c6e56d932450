/// <summary>
/// Bomb boss action codes numbered 1 through 12, each distinct, with no name given 0.
/// </summary>
public static class BossBombAntiActionState
{
    public static int IDLE = 1;
    public static int RUN = 2;
    public static int ATTACK = 3;
    public static int JUMP = 4;
    public static int DOWN = 5;
    public static int CHARGE = 6;
    public static int CHARGE_ATTACK = 7;
    public static int AIR_ATTACK = 8;
    public static int SLEEP = 9;
    /// <summary>
    /// The two TO_TOP codes are separate from the plain JUMP and DOWN codes.
    /// </summary>
    public static int JUMP_TO_TOP = 10;
    public static int DOWN_TO_TOP = 11;
    public static int FIRE_TOWER = 12;
}
