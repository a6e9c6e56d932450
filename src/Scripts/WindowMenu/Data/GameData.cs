using System.Collections.Generic;

// the saved settings, and the key of each key type
public class GameData
{
	public static GameData Instance = new GameData ();
	public SavedData m_savedData = new SavedData ();
	public Dictionary<string, string> dicKeyTypeToKeyCode;

	public GameData ()
	{
		setDefaultKeyTypeToKeyCode ();
	}

	public void setDefaultKeyTypeToKeyCode ()
	{
		dicKeyTypeToKeyCode = new Dictionary<string, string> { { "jump", "Z" }, { "attack", "X" }, { "skill", "C" } };
	}
}
