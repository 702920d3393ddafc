using UnityEngine;

namespace ZendaRa
{
    /// <summary>
    /// 工具
    /// </summary>
    public static class Utility
    {
        /// <summary>
        /// 屏幕宽高比, e.g. 1920x1080 gives 1.78.
        /// </summary>
        public static float DeviceAspect
        {
            get { return (float)Screen.width / Screen.height; }
        }
    }
}
