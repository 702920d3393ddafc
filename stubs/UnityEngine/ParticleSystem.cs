// Stand-in for UnityEngine.ParticleSystem (Unity engine API): no particles, only whether it plays:
// from Play until Stop, or until its duration has passed when it does not loop.
using System;

namespace UnityEngine
{
    public class ParticleSystem : Component
    {
        [SerializeField] internal float duration = 5;
        [SerializeField] internal bool loop = true;
        [NonSerialized] double m_StartedAt = -1;

        public MainModule main => new MainModule(this);

        public bool isPlaying => m_StartedAt >= 0 && (loop || Time.s_Time - m_StartedAt < duration);
        public bool isStopped => !isPlaying;

        public void Play() => Play(true);
        public void Play(bool withChildren)
        {
            m_StartedAt = Time.s_Time;
            if (withChildren) foreach (ParticleSystem p in GetComponentsInChildren<ParticleSystem>()) if (p != this) p.Play(false);
        }
        public void Stop() => Stop(true);
        public void Stop(bool withChildren)
        {
            m_StartedAt = -1;
            if (withChildren) foreach (ParticleSystem p in GetComponentsInChildren<ParticleSystem>()) if (p != this) p.Stop(false);
        }
        public void Clear() { }

        public struct MainModule
        {
            readonly ParticleSystem m_System;
            internal MainModule(ParticleSystem system) { m_System = system; }

            public float duration { get { return m_System.duration; } set { m_System.duration = value; } }
            public bool loop { get { return m_System.loop; } set { m_System.loop = value; } }
        }
    }
}
