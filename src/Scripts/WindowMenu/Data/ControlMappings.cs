using UnityEngine;

public class ControlMappings : MonoBehaviour
{
	public void resetKeySetting ()
	{
	}
}
