// Stand-in for UnityEngine.AudioClip (Unity engine API): a blank sound asset with a name; every
// clip lasts one second.
namespace UnityEngine
{
    public class AudioClip : Object
    {
        internal AudioClip() { }
        public float length => 1;
    }
}
