/*
 * Raycast type offering one shared default RaycastHit2D as the empty result, plus a read-write
 * LayerMask.
 */
using UnityEngine;


namespace ZendaRa.StrategyGameKit
{
    public class NoAllocationRaycast : BasicRaycast
    {
        public static RaycastHit2D EmptyRaycastHit = default(RaycastHit2D);

        public override int LayerMask
        {
            get { return layerMask; }
            set { layerMask = value; }
        }
    }
}
