// Stand-in for the MasterAudio audio asset (sound is a device, not rebuilt): records what the game asks of it.
using System.Collections.Generic;

namespace DarkTonic.MasterAudio
{
    public class MasterAudio : UnityEngine.MonoBehaviour
    {
        public static string CurrentPlaylist { get; private set; }
        public static string LastSound { get; private set; }
        public static readonly Dictionary<string, float> BusVolumes = new Dictionary<string, float>();
        public static bool PlaylistsMuted { get; set; }
        public static bool MixerMuted { get; set; }

        public static bool PlaySoundAndForget(string sType, float volumePercentage = 1f)
        {
            LastSound = sType;
            return true;
        }

        public static void ChangePlaylistByName(string playlistName, bool start = true)
        {
            CurrentPlaylist = playlistName;
        }

        // Sets the volume at once; there is no fading.
        public static void FadeBusToVolume(string busName, float newVolume, float fadeTime)
        {
            BusVolumes[busName] = newVolume;
        }

        public static void Reset()
        {
            CurrentPlaylist = null;
            LastSound = null;
            BusVolumes.Clear();
            PlaylistsMuted = false;
            MixerMuted = false;
        }
    }
}
