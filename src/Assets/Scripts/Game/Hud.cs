using UnityEngine;

public class Hud
{
	public GameObject control_iphone;
}
