// Stand-in for Unity's audio (AudioClip, AudioSource, UnityEngine.Audio.AudioMixer): no sound; a source keeps its
// settings and whether it is playing (until Stop or until it is disabled), a mixer keeps its parameters.
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        [SerializeField] float m_Volume = 1f;
        public float pitch = 1f;

        internal bool isPlaying;
        internal AudioClip lastOneShot;

        public float volume { get => m_Volume; set => m_Volume = Mathf.Clamp01(value); }

        // Like Unity, a disabled or inactive source does not play, and one without a clip stays silent.
        bool CanPlay => enabled && gameObject.activeInHierarchy;

        public void Play() { if (CanPlay && clip != null) isPlaying = true; }
        public void PlayDelayed(float delay) => Play();
        public void PlayOneShot(AudioClip clip) { if (CanPlay && clip != null) lastOneShot = clip; }
        public void Stop() => isPlaying = false;

        void OnDisable() => isPlaying = false;
    }
}

namespace UnityEngine.Audio
{
    public class AudioMixer : Object
    {
        internal readonly Dictionary<string, float> parameters = new Dictionary<string, float>();

        public bool SetFloat(string name, float value)
        {
            parameters[name] = value;
            return true;
        }
    }
}
