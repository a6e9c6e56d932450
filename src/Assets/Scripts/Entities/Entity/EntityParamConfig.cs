// the params a level gives one placed entity
public class EntityParamConfig
{
	public string[] stringParamArr = new string[0];
}
