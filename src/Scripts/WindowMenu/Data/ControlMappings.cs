using System.Collections.Generic;
using UnityEngine;

// the on-screen controls: the key each key type is on
public class ControlMappings : MonoBehaviour
{
	public Dictionary<string, string> dicKeyTypeToKeyCode = new Dictionary<string, string> ();

	public void resetKeySetting ()
	{
		dicKeyTypeToKeyCode = new Dictionary<string, string> (GameData.Instance.dicKeyTypeToKeyCode);
		Game.log ("keys " + string.Join (" ", dicKeyTypeToKeyCode));
	}
}
