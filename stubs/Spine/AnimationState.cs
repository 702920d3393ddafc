// Stand-in for Spine.AnimationState (Spine runtime): the tracks of a skeleton. SetAnimation starts
// a clip at once (Start; the clip it replaces gets End), AddAnimation queues one after the
// current clip, Update advances time and raises Complete at the end of each loop (once for a clip
// that does not loop; it then stays on its track, as in Spine). Entry listeners hear an event
// before the state's listeners.
using System.Collections.Generic;

namespace Spine
{
    public class AnimationState
    {
        public delegate void TrackEntryDelegate(TrackEntry trackEntry);

        public event TrackEntryDelegate Start, End, Complete;
        public float TimeScale { get; set; } = 1;

        readonly List<TrackEntry> m_Tracks = new List<TrackEntry>();

        public TrackEntry GetCurrent(int trackIndex) => trackIndex < m_Tracks.Count ? m_Tracks[trackIndex] : null;

        public TrackEntry SetAnimation(int trackIndex, string animationName, bool loop) =>
            SetAnimation(trackIndex, new Animation(animationName, Animation.ClipLength), loop);

        public TrackEntry SetAnimation(int trackIndex, Animation animation, bool loop)
        {
            while (m_Tracks.Count <= trackIndex) m_Tracks.Add(null);
            TrackEntry old = m_Tracks[trackIndex];
            var entry = new TrackEntry { animation = animation, Loop = loop, TrackIndex = trackIndex };
            m_Tracks[trackIndex] = entry;
            if (old != null) RaiseEnd(old);
            entry.OnStart(); Start?.Invoke(entry);
            return entry;
        }

        public TrackEntry AddAnimation(int trackIndex, string animationName, bool loop, float delay)
        {
            TrackEntry last = GetCurrent(trackIndex);
            if (last == null) return SetAnimation(trackIndex, animationName, loop);
            while (last.m_Next != null) last = last.m_Next;
            var entry = new TrackEntry { animation = new Animation(animationName, Animation.ClipLength), Loop = loop, TrackIndex = trackIndex };
            entry.m_Delay = delay <= 0 ? last.animation.duration + delay : delay;
            last.m_Next = entry;
            return entry;
        }

        public void ClearTrack(int trackIndex)
        {
            TrackEntry old = GetCurrent(trackIndex);
            if (old == null) return;
            m_Tracks[trackIndex] = null;
            RaiseEnd(old);
        }

        public void ClearTracks()
        {
            for (int i = 0; i < m_Tracks.Count; i++) ClearTrack(i);
        }

        public bool Apply(Skeleton skeleton) => true;

        public void Update(float delta)
        {
            delta *= TimeScale;
            for (int i = 0; i < m_Tracks.Count; i++)
            {
                TrackEntry e = m_Tracks[i];
                if (e == null) continue;
                float d = e.animation.duration, before = e.TrackTime;
                e.TrackTime += delta * e.TimeScale;
                if (d > 0 && e.TrackTime >= d && (e.Loop ? (int)(e.TrackTime / d) > (int)(before / d) : before < d))
                {
                    e.OnComplete(); Complete?.Invoke(e);
                }
                if (m_Tracks[i] != e) continue;
                if (e.m_Next != null && e.TrackTime >= e.m_Next.m_Delay)
                {
                    TrackEntry next = e.m_Next;
                    m_Tracks[i] = next;
                    RaiseEnd(e);
                    next.OnStart(); Start?.Invoke(next);
                }
            }
        }

        void RaiseEnd(TrackEntry e)
        {
            e.OnEnd(); End?.Invoke(e);
        }
    }
}
