// Stand-in for UnityEngine.AudioSource (Unity engine API): holds its clip and settings and whether
// it plays (from Play until Stop, or until the clip's length has passed when it does not loop);
// nothing is heard.
using System;

namespace UnityEngine
{
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public bool mute;
        public bool playOnAwake = true;
        public float volume = 1;
        public float pitch = 1;
        [NonSerialized] double m_StartedAt = -1;

        public bool isPlaying => m_StartedAt >= 0 && clip != null && (loop || Time.s_Unscaled - m_StartedAt < clip.length);

        public void Play() => m_StartedAt = Time.s_Unscaled;
        public void Stop() => m_StartedAt = -1;
        public void Pause() => m_StartedAt = -1;
        public void PlayOneShot(AudioClip clip) { }
        public void PlayOneShot(AudioClip clip, float volumeScale) { }
    }
}
