using System;
using UnityEngine;

namespace ZendaRa.StrategyGameKit
{
    /// <summary>
    /// 旋转单元: a bone that WaistRotator turns, and its rest angle.
    /// </summary>
    [Serializable]
    public class RotateUnit
    {
        public Transform unit;

        public float initRotation;
    }
}
