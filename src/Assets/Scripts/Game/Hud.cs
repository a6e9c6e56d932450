using UnityEngine;

public class Hud
{
	// the on-screen pad and its key mappings
	public GameObject control_iphone = new GameObject ("control_iphone");

	public Hud ()
	{
		control_iphone.AddComponent<ControlMappings> ();
	}
}
