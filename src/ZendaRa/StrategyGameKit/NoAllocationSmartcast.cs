/*
 * Short ground-contact ray tied to an IMob. GetRaycastHit casts along GetDirection, rotated by the
 * transform, from WorldPosition, or returns the shared empty hit while disabled.
 */
using UnityEngine;

namespace ZendaRa.StrategyGameKit
{
    public class NoAllocationSmartcast : NoAllocationRaycast, IRaycastColliderWithIMob
    {
        protected const float minFeetLength = 0.33f;

        protected IMob character;

        public IMob Mob
        {
            get {
                return character;
            }

            set {
                character = value;
            }
        }

        /// <summary>
        /// The setter stores length, but the getter always returns minFeetLength, so the cast
        /// distance is 0.33 + LookAhead whatever is assigned.
        /// </summary>
        public override float Length
        {
            set
            {
                length = value;
            }

            get
            {
                return minFeetLength;
            }
        }

        /// <summary>
        /// 连接地面检测
        /// </summary>
        /// <returns>The raycast hit.</returns>
        public override RaycastHit2D GetRaycastHit() {
            if (Disabled) {
                return EmptyRaycastHit;
            }
            // The default hit returned while disabled has a null collider, which callers can test
            // the same way as a miss.
            return Physics2D.Raycast(WorldPosition, Transform.rotation * (Vector3)GetDirection(), Length + LookAhead, LayerMask);
        }
    }
}
