// Stand-in for Spine.TrackEntry (Spine runtime): one clip playing on a track, its time and its
// events. `animation` is public under its lower-case name.
namespace Spine
{
    public class TrackEntry
    {
        public Animation animation;
        internal TrackEntry m_Next;
        internal float m_Delay;

        public Animation Animation => animation;
        public int TrackIndex { get; internal set; }
        public bool Loop { get; set; }
        public float TimeScale { get; set; } = 1;
        public float TrackTime { get; set; }
        public float AnimationTime => Loop ? TrackTime % animation.duration : System.Math.Min(TrackTime, animation.duration);
        public bool IsComplete => TrackTime >= animation.duration;
        public TrackEntry Next => m_Next;

        public event AnimationState.TrackEntryDelegate Start, End, Complete;

        internal void OnStart() => Start?.Invoke(this);
        internal void OnEnd() => End?.Invoke(this);
        internal void OnComplete() => Complete?.Invoke(this);

        public override string ToString() => animation.name;
    }
}
