// a button that stays on or off (a tab, a check box, one of a choice)
public class CustomTabButton : tk2dUIItem
{
	public bool active;

	public void setActive (bool value)
	{
		// Only records the state and logs it; nothing here changes the button's look.
		active = value;
		Game.log (name + (value ? " on" : " off"));
	}
}
