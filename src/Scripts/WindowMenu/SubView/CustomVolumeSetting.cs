using UnityEngine;

public class CustomVolumeSetting : MonoBehaviour
{
	public GameObject goHover;

	public void init ()
	{
	}

	public void updateByData ()
	{
	}

	public void ChangeVolume (int delta)
	{
	}
}
