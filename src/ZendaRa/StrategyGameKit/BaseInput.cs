using UnityEngine;

namespace ZendaRa.StrategyGameKit
{
    /// <summary>
    /// 输入: the AI writes the wanted direction and whether it is held, the movements read it.
    /// </summary>
    public class BaseInput : MonoBehaviour
    {
        /// <summary>
        /// 移动方向, each component from -1 to 1
        /// </summary>
        public Vector2 Axis { get; set; }

        public ButtonState AxisState { get; set; }
    }
}
