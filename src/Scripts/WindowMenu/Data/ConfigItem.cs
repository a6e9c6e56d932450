public class ConfigItem
{
	public string desc = string.Empty;
}
