// Stand-in for Spine.Unity.SkeletonUtility (Spine runtime for Unity): the bone-object helper, a
// plain component here.
using UnityEngine;

namespace Spine.Unity
{
    public class SkeletonUtility : MonoBehaviour
    {
    }
}
