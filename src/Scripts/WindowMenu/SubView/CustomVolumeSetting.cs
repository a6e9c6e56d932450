using DarkTonic.MasterAudio;
using UnityEngine;

// a volume row of the settings: the level of the music (index 0) or the sounds (index 1) in steps
// from 0 to maxVolume, saved in listVolume[index]
public class CustomVolumeSetting : MonoBehaviour
{
	public GameObject goHover;
	public int index;
	public int maxVolume = 10;

	int volume;

	public void init ()
	{
		volume = GameData.Instance.m_savedData.listVolume [index];
	}

	public void updateByData ()
	{
		if (index == 0) {
			MasterAudio.PlaylistMasterVolume = (float)volume / maxVolume;
		} else {
			MasterAudio.MasterVolumeLevel = (float)volume / maxVolume;
		}
		Game.log ((index == 0 ? "music" : "sound") + " volume " + volume);
	}

	public void ChangeVolume (int delta)
	{
		volume = Mathf.Clamp (volume + delta, 0, maxVolume);
		GameData.Instance.m_savedData.listVolume [index] = volume;
		updateByData ();
	}
}
