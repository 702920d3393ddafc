// Stand-in for Spine.Animation (Spine runtime): a named clip. There is no skeleton data, so every
// clip lasts Animation.ClipLength seconds. `name` and `duration` are public under these names.
namespace Spine
{
    public class Animation
    {
        public const float ClipLength = 1;

        public string name;
        public float duration;

        public Animation(string name, float duration) { this.name = name; this.duration = duration; }
    }
}
