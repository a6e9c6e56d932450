/*
 * Windows register themselves in dicWindow by key_name. ShowMenu activates the window and starts
 * its animation; onShowEnd then re-enables the buttons and raises onShowInComplete. HideMenu
 * animates first and deactivates the window only in onHideEnd. An unknown key throws
 * KeyNotFoundException.
 */
using System.Collections.Generic;

// the windows by key_name: shows and hides them with an animation
public class WindowManager
{
	public static WindowManager Instance = new WindowManager ();

	public Dictionary<string, CustomWindow> dicWindow = new Dictionary<string, CustomWindow> ();

	public void ShowMenu (string key, WindowAnimateParam param)
	{
		param.window = dicWindow [key];
		param.onAnimateEnd = onShowEnd;
		param.window.gameObject.SetActive (true);
		Game.log ("window " + key + " shown");
		param.startAnimate ();
	}

	public void HideMenu (string key, WindowAnimateParam param)
	{
		param.window = dicWindow [key];
		param.onAnimateEnd = onHideEnd;
		param.startAnimate ();
	}

	void onShowEnd (CustomWindow window)
	{
		window.EnableButtons (true);
		window.showInComplete ();
	}

	void onHideEnd (CustomWindow window)
	{
		window.gameObject.SetActive (false);
		Game.log ("window " + window.key_name + " hidden");
	}
}
