// Stand-in for UnityEngine.ParticleSystem (Unity engine API): no particles, only the main module's
// duration and loop, which prefab JSON sets as "duration" and "loop".
namespace UnityEngine
{
    public class ParticleSystem : Component
    {
        [SerializeField] internal float duration = 5;
        [SerializeField] internal bool loop = true;

        public MainModule main => new MainModule(this);

        public struct MainModule
        {
            readonly ParticleSystem m_System;
            internal MainModule(ParticleSystem system) { m_System = system; }

            public float duration => m_System.duration;
            public bool loop => m_System.loop;
        }
    }
}
