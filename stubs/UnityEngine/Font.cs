// Stand-in for UnityEngine.Font (Unity engine API): a blank font asset with a name.
namespace UnityEngine
{
    public class Font : Object
    {
        internal Font() { }
    }
}
