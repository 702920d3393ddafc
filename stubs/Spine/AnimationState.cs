// Stand-in for Spine.AnimationState (Spine runtime): the tracks of a skeleton. SetAnimation starts
// a clip at once; Update advances time and raises Complete at the end of each loop (once for a
// clip that does not loop, which then stays on its track, as in Spine).
using System.Collections.Generic;

namespace Spine
{
    public class AnimationState
    {
        public delegate void TrackEntryDelegate(TrackEntry trackEntry);

        public event TrackEntryDelegate Complete;

        readonly List<TrackEntry> m_Tracks = new List<TrackEntry>();

        public TrackEntry GetCurrent(int trackIndex) => trackIndex < m_Tracks.Count ? m_Tracks[trackIndex] : null;

        public TrackEntry SetAnimation(int trackIndex, string animationName, bool loop)
        {
            while (m_Tracks.Count <= trackIndex) m_Tracks.Add(null);
            var entry = new TrackEntry { animation = new Animation(animationName, Animation.ClipLength), m_Loop = loop, TrackIndex = trackIndex };
            m_Tracks[trackIndex] = entry;
            return entry;
        }

        public bool Apply(Skeleton skeleton) => true;

        internal void Update(float delta)
        {
            foreach (TrackEntry e in m_Tracks.ToArray())
            {
                if (e == null) continue;
                float d = e.animation.duration, before = e.m_Time;
                e.m_Time += delta;
                if (e.m_Time >= d && (e.m_Loop ? (int)(e.m_Time / d) > (int)(before / d) : before < d)) Complete?.Invoke(e);
            }
        }
    }
}
