/// <summary>
/// Holds one static PlayerStats, created when Main is first used.
/// </summary>
public class Main
{
	public static PlayerStats playerStats = new PlayerStats ();
}
