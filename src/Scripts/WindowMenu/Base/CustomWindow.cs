using UnityEngine;

// a menu window, known to WindowManager by key_name: shown when it starts, it reads the input each frame
// while its buttons are enabled (not during a slide)
public class CustomWindow : MonoBehaviour
{
	public string key_name = string.Empty;
	public float zOrder;
	public event CustomWindowEvent onShowInComplete;

	bool buttonsEnabled = true;

	void Start ()
	{
		WindowManager.Instance.dicWindow [key_name] = this;
		WindowManager.Instance.ShowMenu (key_name, new WindowAnimateParam_None ());
	}

	void Update ()
	{
		if (buttonsEnabled) {
			handleInput ();
		}
	}

	public void showInComplete ()
	{
		if (onShowInComplete != null) {
			onShowInComplete ();
		}
	}

	public void EnableButtons (bool enable)
	{
		buttonsEnabled = enable;
	}

	protected virtual void handleInput ()
	{
	}
}
