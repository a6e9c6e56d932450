/// <summary>
/// Bat boss animation codes 1 to 4, each one above the same-named action code.
/// </summary>
public static class BossBatAnimationState
{
    public static int IDLE_NORMAL_STATIC = 1;
    public static int IDLE_CRAZY_STATIC = 2;
    public static int IDLE_NORMAL = 3;
    public static int IDLE_CRAZY = 4;
}
