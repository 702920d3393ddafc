// Stand-in for UnityEngine.Sprite (Unity engine API): a blank image asset with a name.
namespace UnityEngine
{
    public class Sprite : Object
    {
        internal Sprite() { }
    }
}
