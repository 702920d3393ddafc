using UnityEngine;

namespace ZendaRa
{
    /// <summary>
    /// 对象池物体: ResourceManager sets isPooled while the object waits in its pool and clears it
    /// when the object is handed out again.
    /// </summary>
    public class PoolObject : MonoBehaviour
    {
        [HideInInspector]
        public bool isPooled;
    }
}
