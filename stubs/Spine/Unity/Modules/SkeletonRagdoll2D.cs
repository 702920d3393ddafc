// Stand-in for Spine.Unity.Modules.SkeletonRagdoll2D (Spine runtime for Unity): a 2D ragdoll that
// only records that it was applied; the bones' own Rigidbody2D components carry any forces.
using UnityEngine;

namespace Spine.Unity.Modules
{
    public class SkeletonRagdoll2D : MonoBehaviour
    {
        internal bool m_Applied;

        public void Apply() => m_Applied = true;
    }
}
