using UnityEngine;

public class CustomWindow : MonoBehaviour
{
	public string key_name = string.Empty;
	public float zOrder;
	public event CustomWindowEvent onShowInComplete;

	public void EnableButtons (bool enable)
	{
	}

	protected virtual void handleInput ()
	{
	}
}
