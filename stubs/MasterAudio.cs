// Stand-in for DarkTonic's MasterAudio, the audio asset (a sound device): each call logs what would sound;
// the mixer and music volumes are kept in PlayerPrefs. Not MasterAudio's code.
using UnityEngine;

namespace DarkTonic.MasterAudio
{
    public static class MasterAudio
    {
        /// <summary>
        /// Only logs; the real MasterAudio plays the sound.
        /// </summary>
        public static void PlaySound(string sound) { Debug.Log("[MasterAudio] play " + sound); }
        public static void StopAllOfSound(string sound) { Debug.Log("[MasterAudio] stop " + sound); }
        public static void StartPlaylist(string playlist) { Debug.Log("[MasterAudio] playlist " + playlist); }
        public static void StopAllPlaylists() { Debug.Log("[MasterAudio] stop playlists"); }
        public static void StopMixer() { Debug.Log("[MasterAudio] stop mixer"); }
    }

    public static class PersistentAudioSettings
    {
        public static float MixerVolume
        {
            get { return PlayerPrefs.GetFloat("MA_mixerVolume", 1); }
            set { PlayerPrefs.SetFloat("MA_mixerVolume", value); }
        }

        public static float MusicVolume
        {
            get { return PlayerPrefs.GetFloat("MA_musicVolume", 1); }
            set { PlayerPrefs.SetFloat("MA_musicVolume", value); }
        }
    }
}
