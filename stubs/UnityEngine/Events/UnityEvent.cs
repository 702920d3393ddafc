// Stand-in for UnityEngine.Events.UnityEvent (Unity engine API): listeners added at run time, called
// in order by Invoke; a copy made by Instantiate starts without them, as in Unity.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    [Serializable]
    public class UnityEvent
    {
        [NonSerialized] readonly List<UnityAction> m_Listeners = new List<UnityAction>();

        public void AddListener(UnityAction call) => m_Listeners.Add(call);
        public void RemoveListener(UnityAction call) => m_Listeners.Remove(call);
        public void RemoveAllListeners() => m_Listeners.Clear();

        public void Invoke()
        {
            foreach (UnityAction call in m_Listeners.ToArray()) call();
        }
    }
}
