/*
 * A menu window that adds one exit rule to the base input handling: Escape or the device's Command
 * button restores currentPassMusic, when it is set, and hides this menu through WindowManager with
 * a slide-out.
 */
using UnityEngine;
using Utility;
using DG.Tweening;
using tk2dRuntime.TileMap;
using InControl;

public class TestMenu : CustomWindow
{
	public TestMenu ()
	{
	}

	public void Awake ()
	{
		// Removing before adding keeps the handler from being subscribed twice if Awake runs
		// again.
		onShowInComplete -= slideInComplete;
		onShowInComplete += slideInComplete;
	}

	public void OnDestroy ()
	{
		onShowInComplete -= slideInComplete;
	}

	#region implemented abstract members of CustomWindow

	protected override void  handleInput ()
	{
		base.handleInput ();
		if (InControlHelper.IsEscPressed || InputManager.ActiveDevice.Command.WasPressed) {
			if (AudioManager.Instance.currentPassMusic != string.Empty) {
				AudioManager.Instance.PlayMusic (AudioManager.Instance.currentPassMusic);
			}
			WindowManager.Instance.HideMenu (key_name, new WindowAnimateParam_SlideOut ()); 
		}
	}

	#endregion

	public void slideInComplete ()
	{
	}



}
