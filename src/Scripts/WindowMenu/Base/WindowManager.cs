public class WindowManager
{
	public static WindowManager Instance = new WindowManager ();

	public void HideMenu (string key, WindowAnimateParam param)
	{
	}
}
