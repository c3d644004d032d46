// Stand-in for the Unity engine (UnityEngine): audio sources and clips that keep their state, and an absent microphone.
using System;

namespace UnityEngine
{
    public enum AudioType
    {
        UNKNOWN = 0,
        OGGVORBIS = 14,
        WAV = 20,
        MPEG = 13
    }

    public sealed class AudioClip : Object
    {
        private float[] m_Data = new float[0];
        private int m_Samples;
        private int m_Channels = 1;
        private int m_Frequency = 44100;

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool _3D, bool stream)
        {
            return Create(name, lengthSamples, channels, frequency, stream);
        }

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            AudioClip c = new AudioClip();
            c.name = name;
            c.m_Samples = Math.Max(0, lengthSamples);
            c.m_Channels = Math.Max(1, channels);
            c.m_Frequency = Math.Max(1, frequency);
            c.m_Data = new float[c.m_Samples * c.m_Channels];
            return c;
        }

        public float length
        {
            get { return m_Frequency > 0 ? (float)m_Samples / m_Frequency : 0f; }
        }

        public int samples
        {
            get { return m_Samples; }
        }

        public int channels
        {
            get { return m_Channels; }
        }

        public int frequency
        {
            get { return m_Frequency; }
        }

        public bool isReadyToPlay
        {
            get { return true; }
        }

        // offsetSamples counts sample frames; the data holds samples * channels floats.
        public bool SetData(float[] data, int offsetSamples)
        {
            if (data == null)
            {
                return false;
            }
            int start = offsetSamples * m_Channels;
            for (int i = 0; i < data.Length && m_Data.Length > 0; i++)
            {
                m_Data[(start + i) % m_Data.Length] = data[i];
            }
            return true;
        }

        public bool GetData(float[] data, int offsetSamples)
        {
            if (data == null)
            {
                return false;
            }
            int start = offsetSamples * m_Channels;
            for (int i = 0; i < data.Length; i++)
            {
                data[i] = m_Data.Length > 0 ? m_Data[(start + i) % m_Data.Length] : 0f;
            }
            return true;
        }
    }

    public class AudioBehaviour : Behaviour
    {
    }

    // Keeps what the scripts ask for; no sound is made.
    public sealed class AudioSource : AudioBehaviour
    {
        private bool m_Playing;
        private bool m_Paused;

        public AudioClip clip { get; set; }
        public bool loop { get; set; }
        public bool mute { get; set; }
        public float volume { get; set; } = 1f;
        public float pitch { get; set; } = 1f;
        /// <summary>
        /// Never advances by itself here, unlike Unity, where it grows while the clip plays; Play
        /// and Stop reset it to 0.
        /// </summary>
        public float time { get; set; }
        public int timeSamples { get; set; }
        public bool playOnAwake { get; set; } = true;
        public int priority { get; set; } = 128;
        public float spatialBlend { get; set; }
        public bool ignoreListenerPause { get; set; }
        public bool ignoreListenerVolume { get; set; }

        public bool isPlaying
        {
            get { return m_Playing && !m_Paused; }
        }

        public AudioClip lastOneShot { get; private set; }

        public void Play()
        {
            m_Playing = true;
            m_Paused = false;
            time = 0f;
        }

        /// <summary>
        /// The delay is ignored and playback starts at once, unlike Unity, which waits first;
        /// PlayDelayed below does the same.
        /// </summary>
        public void Play(ulong delay)
        {
            Play();
        }

        public void PlayDelayed(float delay)
        {
            Play();
        }

        public void Stop()
        {
            m_Playing = false;
            m_Paused = false;
            time = 0f;
        }

        public void Pause()
        {
            m_Paused = true;
        }

        public void UnPause()
        {
            m_Paused = false;
        }

        /// <summary>
        /// Only records the clip in lastOneShot and leaves isPlaying unchanged; the overload with
        /// volumeScale ignores the scale.
        /// </summary>
        public void PlayOneShot(AudioClip clip)
        {
            lastOneShot = clip;
        }

        public void PlayOneShot(AudioClip clip, float volumeScale)
        {
            lastOneShot = clip;
        }

        /// <summary>
        /// Does nothing here, where Unity spawns a temporary object to play the clip at the
        /// position.
        /// </summary>
        public static void PlayClipAtPoint(AudioClip clip, Vector3 position)
        {
        }

        public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume)
        {
        }
    }

    public sealed class AudioListener : Behaviour
    {
        public static float volume { get; set; } = 1f;
        public static bool pause { get; set; }
    }

    // No microphone on this device.
    public sealed class Microphone
    {
        public static string[] devices
        {
            get { return new string[0]; }
        }

        /// <summary>
        /// Returns null, where Unity hands back the recording clip.
        /// </summary>
        public static AudioClip Start(string deviceName, bool loop, int lengthSec, int frequency)
        {
            return null;
        }

        public static void End(string deviceName)
        {
        }

        public static bool IsRecording(string deviceName)
        {
            return false;
        }

        public static int GetPosition(string deviceName)
        {
            return 0;
        }

        public static void GetDeviceCaps(string deviceName, out int minFreq, out int maxFreq)
        {
            minFreq = 0;
            maxFreq = 0;
        }
    }
}
