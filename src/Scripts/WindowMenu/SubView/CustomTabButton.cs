public class CustomTabButton : tk2dUIItem
{
	public bool active;

	public void setActive (bool value)
	{
		active = value;
	}
}
