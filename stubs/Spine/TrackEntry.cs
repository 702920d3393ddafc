// Stand-in for Spine.TrackEntry (Spine runtime): one clip playing on a track, and how long it has
// played. `animation` is public under its lower-case name.
namespace Spine
{
    public class TrackEntry
    {
        public Animation animation;
        internal bool m_Loop;
        internal float m_Time;

        public int TrackIndex { get; internal set; }

        internal bool IsComplete => m_Time >= animation.duration;
    }
}
