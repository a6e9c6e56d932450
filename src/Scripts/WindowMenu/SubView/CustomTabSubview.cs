using UnityEngine;

public class CustomTabSubview : MonoBehaviour
{
	public int param;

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
