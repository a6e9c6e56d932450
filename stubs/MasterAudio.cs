// Stand-in for the Master Audio plug-in (DarkTonic), written from the game's callers because the plug-in is not available.
using System;

namespace DarkTonic.MasterAudio
{
    public class MasterAudio
    {
        static float masterVolume = 1, playlistVolume = 1;

        /// <summary>Raised for each sound or playlist played: "sound:NAME" or "music:NAME".</summary>
        public static event Action<string> Played;

        public static float MasterVolumeLevel { get => masterVolume; set => masterVolume = Math.Clamp(value, 0f, 1f); }
        public static float PlaylistMasterVolume { get => playlistVolume; set => playlistVolume = Math.Clamp(value, 0f, 1f); }

        public static void PlaySoundAndForget(string sound) => play("sound:" + sound);
        public static void StartPlaylist(string playlist) => play("music:" + playlist);

        static void play(string what)
        {
            Played?.Invoke(what);
        }
    }
}
