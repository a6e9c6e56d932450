public class GameData
{
	public static GameData Instance = new GameData ();
	public SavedData m_savedData = new SavedData ();

	public void setDefaultKeyTypeToKeyCode ()
	{
	}
}
