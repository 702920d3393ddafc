// Stand-in for DG.Tweening.Tween (DOTween): a value change over time, advanced each frame by
// DOTween's update in scaled time (unscaled after SetUpdate(true)), after its delay, for its
// loops; on the end it calls OnComplete. The start value is read when the tween starts.
using System;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public enum Ease { Unset, Linear, InSine, OutSine, InOutSine, InQuad, OutQuad, InOutQuad }
    public enum LoopType { Restart, Yoyo, Incremental }

    public abstract class Tween
    {
        internal object m_Target;
        internal float m_Duration;
        internal float m_Delay;
        internal int m_Loops = 1;
        internal LoopType m_LoopType;
        internal Ease m_Ease = Ease.OutQuad;
        internal bool m_Unscaled;
        internal TweenCallback m_OnComplete;
        internal Action m_OnStart;
        internal Action<float> m_Apply;
        float m_Elapsed;
        bool m_Started;
        bool m_Active = true;

        public object target => m_Target;
        public bool IsActive() => m_Active;
        public bool IsPlaying() => m_Active && m_Started;

        public void Kill(bool complete = false)
        {
            if (!m_Active) return;
            if (complete) { Begin(); m_Apply(Ease01(EndPosition)); }
            m_Active = false;
            if (complete) Callback();
        }

        void Begin()
        {
            if (m_Started) return;
            m_Started = true;
            m_OnStart?.Invoke();
        }

        float EndPosition => m_LoopType == LoopType.Yoyo && m_Loops > 0 && m_Loops % 2 == 0 ? 0 : 1;

        // Advances by dt; false once the tween has ended or been killed.
        internal bool Advance()
        {
            if (!m_Active) return false;
            if (m_Target is UnityEngine.Object o && o == null) { m_Active = false; return false; }
            m_Elapsed += m_Unscaled ? Time.unscaledDeltaTime : Time.deltaTime;
            if (m_Elapsed < m_Delay) return true;
            Begin();
            float time = m_Elapsed - m_Delay;
            int loop = m_Duration > 0 ? (int)(time / m_Duration) : int.MaxValue;
            if (m_Loops >= 0 && loop >= m_Loops)
            {
                m_Apply(Ease01(EndPosition));
                m_Active = false;
                Callback();
                return false;
            }
            float position = (time - loop * m_Duration) / m_Duration;
            if (m_LoopType == LoopType.Yoyo && loop % 2 == 1) position = 1 - position;
            m_Apply(Ease01(position));
            return true;
        }

        void Callback()
        {
            try { m_OnComplete?.Invoke(); }
            catch (Exception e) { UnityEngine.Debug.LogException(e); }
        }

        float Ease01(float t)
        {
            switch (m_Ease)
            {
                case Ease.Linear: return t;
                case Ease.InSine: return 1 - Mathf.Cos(t * Mathf.PI / 2);
                case Ease.OutSine: return Mathf.Sin(t * Mathf.PI / 2);
                case Ease.InOutSine: return -(Mathf.Cos(Mathf.PI * t) - 1) / 2;
                case Ease.InQuad: return t * t;
                case Ease.InOutQuad: return t < 0.5f ? 2 * t * t : 1 - 2 * (1 - t) * (1 - t);
                default: return 1 - (1 - t) * (1 - t);
            }
        }
    }
}
