// Stand-in for UnityEngine.Animator (Unity engine API): holds its controller, speed, parameters
// and the state last played; nothing is animated.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        public RuntimeAnimatorController runtimeAnimatorController;
        public float speed = 1;
        [NonSerialized] internal string m_State = "";
        [NonSerialized] readonly Dictionary<string, object> m_Parameters = new Dictionary<string, object>();

        public void Play(string stateName) => m_State = stateName;
        public void Play(string stateName, int layer) => Play(stateName);
        public void Play(string stateName, int layer, float normalizedTime) => Play(stateName);
        public void SetTrigger(string name) => m_Parameters[name] = true;
        public void ResetTrigger(string name) => m_Parameters.Remove(name);
        public void SetBool(string name, bool value) => m_Parameters[name] = value;
        public bool GetBool(string name) => m_Parameters.TryGetValue(name, out var v) && v is bool b && b;
        public void SetInteger(string name, int value) => m_Parameters[name] = value;
        public void SetFloat(string name, float value) => m_Parameters[name] = value;
    }
}
