/// <summary>
/// A held good, wrapping the ConfigItem that PlayerStats.addItem looks up by id.
/// </summary>
public class Good
{
	public ConfigItem ConfigItem;
}
