// Stand-in for Spine.Unity.Modules.SkeletonRagdoll2D (Spine runtime for Unity): a 2D ragdoll that
// only records whether it is applied; the bones' own Rigidbody2D components carry any forces.
using UnityEngine;

namespace Spine.Unity.Modules
{
    public class SkeletonRagdoll2D : MonoBehaviour
    {
        public bool IsActive { get; private set; }

        public void Apply() => IsActive = true;
        public void Remove() => IsActive = false;
    }
}
