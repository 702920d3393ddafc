// Stand-in for UnityEngine.RuntimeAnimatorController (Unity engine API): a blank animator asset
// with a name.
namespace UnityEngine
{
    public class RuntimeAnimatorController : Object
    {
        internal RuntimeAnimatorController() { }
    }
}
