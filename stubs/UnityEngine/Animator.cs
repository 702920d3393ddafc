// Stand-in for UnityEngine.Animator (Unity engine API): holds its controller and the state last
// played; nothing is animated.
using System;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        public RuntimeAnimatorController runtimeAnimatorController;
        [NonSerialized] internal string m_State = "";

        public void Play(string stateName) => m_State = stateName;
    }
}
