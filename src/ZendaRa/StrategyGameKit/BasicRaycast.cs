using UnityEngine;

namespace ZendaRa.StrategyGameKit
{
    /// <summary>
    /// 射线探测: a ray from the transform's position plus Extent, pointing down for the feet and
    /// left or right for the sides, turned with the transform, Length + LookAhead long.
    /// </summary>
    public class BasicRaycast
    {
        protected int layerMask;

        protected float length;

        public virtual int LayerMask
        {
            get { return layerMask; }
            set { layerMask = value; }
        }

        public virtual float Length
        {
            get { return length; }
            set { length = value; }
        }

        public bool Disabled { get; set; }

        public MyRaycastType RaycastType { get; set; }

        /// <summary>
        /// 起点相对角色的偏移
        /// </summary>
        public Vector3 Extent { get; set; }

        public Transform Transform { get; set; }

        public float LookAhead { get; set; }

        public Vector3 WorldPosition
        {
            get { return Transform.position + Transform.rotation * Extent; }
        }

        public Vector2 GetDirection()
        {
            if (RaycastType.Contains(MyRaycastType.SIDE_LEFT))
            {
                return Vector2.left;
            }
            if (RaycastType.Contains(MyRaycastType.SIDE_RIGHT))
            {
                return Vector2.right;
            }
            return Vector2.down;
        }

        public virtual RaycastHit2D GetRaycastHit()
        {
            if (Disabled)
            {
                return default(RaycastHit2D);
            }
            return Physics2D.Raycast(WorldPosition, Transform.rotation * (Vector3)GetDirection(), Length + LookAhead, LayerMask);
        }
    }
}
