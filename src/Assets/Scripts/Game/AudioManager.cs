/*
 * Passes sound and music requests to MasterAudio by name. A clip given a positive delay is queued
 * on the time machine and played when that runs; PlayMusic records the playlist in
 * currentPassMusic before starting it.
 */
using DarkTonic.MasterAudio;
using UnityEngine;

// plays the game's sounds and music through MasterAudio
public class AudioManager
{
	public static AudioManager Instance = new AudioManager ();

	public string currentPassMusic = string.Empty;

	public void PlaySound (string name, GameObject go = null)
	{
		MasterAudio.PlaySoundAndForget (name);
	}

	public void PlaySoundClipDirectly (string name, GameObject go, float delay)
	{
		if (delay > 0) {
			TimemachineMng.Instance.pushTimeMachine (delay, () => MasterAudio.PlaySoundAndForget (name));
		} else {
			MasterAudio.PlaySoundAndForget (name);
		}
	}

	public void PlayMusic (string name)
	{
		currentPassMusic = name;
		MasterAudio.StartPlaylist (name);
	}
}
