// Stand-in for UnityEngine.AudioClip (Unity engine API): a blank sound asset with a name.
namespace UnityEngine
{
    public class AudioClip : Object
    {
        internal AudioClip() { }
    }
}
