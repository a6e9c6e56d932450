/// <summary>
/// State numbers: Normal equals IDLE and State1 equals WALK.
/// </summary>
public static class EntityState
{
	public const int Normal = 1;
	public const int State1 = 2;
	public const int IDLE = 1;
	public const int WALK = 2;
}
