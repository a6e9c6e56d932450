/// <summary>
/// Bomb boss animation codes, equal to the action codes only from IDLE to DOWN.
/// </summary>
public static class BossBombAntiAnimationState
{
    public static int IDLE = 1;
    public static int RUN = 2;
    public static int ATTACK = 3;
    public static int JUMP = 4;
    public static int DOWN = 5;
    /// <summary>
    /// CHARGE is 7 here but 6 as an action code.
    /// </summary>
    public static int CHARGE = 7;
    public static int AIR_ATTACK = 6;
    public static int SLEEP = 8;
}
