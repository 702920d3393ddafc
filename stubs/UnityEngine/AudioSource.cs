// Stand-in for UnityEngine.AudioSource (Unity engine API): holds its clip and loop setting; playing
// is recorded, nothing is heard.
using System;

namespace UnityEngine
{
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        [NonSerialized] internal AudioClip m_Playing;

        public void Play() => m_Playing = clip;
        public void Stop() => m_Playing = null;
        public void Pause() => m_Playing = null;
        public void PlayOneShot(AudioClip oneShot) { }
    }
}
