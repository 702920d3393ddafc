using UnityEngine;

namespace ZendaRa
{
    /// <summary>
    /// Base of the game's data assets; Init builds their lookups after loading.
    /// </summary>
    public class XJScriptableObject : ScriptableObject
    {
        public virtual void Init()
        {
        }
    }
}
