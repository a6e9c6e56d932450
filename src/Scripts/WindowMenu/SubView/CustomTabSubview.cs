using UnityEngine;

// a tab of a menu window: filled by updateByData when it is shown, it reads the input each frame while shown
public class CustomTabSubview : MonoBehaviour
{
	public int param;

	void Start ()
	{
		updateByData ();
	}

	void Update ()
	{
		handleInput ();
	}

	public virtual void handleInput ()
	{
	}

	public virtual void updateByData ()
	{
	}

	public virtual void onClick (int itemIndex)
	{
	}

	public virtual void resetDefault ()
	{
	}
}
