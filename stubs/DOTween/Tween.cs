// Stand-in for DG.Tweening.Tween (DOTween): a value change over time in scaled time, eased out
// (DOTween's default OutQuad) unless linear, advanced once a frame by DOTween; the start value is
// read on its first step, and OnComplete is called when it ends. A tween whose target has been
// destroyed is dropped without its callback.
using System;
using UnityEngine;

namespace DG.Tweening
{
    public abstract class Tween
    {
        internal UnityEngine.Object m_Target;
        internal float m_Duration;
        internal bool m_Linear;
        internal Action m_OnStart;
        internal Action<float> m_Apply;
        TweenCallback m_OnComplete;
        float m_Elapsed;
        bool m_Started;

        public Tween OnComplete(TweenCallback action) { m_OnComplete = action; return this; }

        // Jumps to the end value, as if the rest of the duration had passed.
        internal void Complete()
        {
            m_Elapsed = m_Duration;
            Advance();
        }

        // Advances one frame; false once the tween is over.
        internal bool Advance()
        {
            if (m_Target == null) return false;
            if (!m_Started) { m_Started = true; m_OnStart(); }
            m_Elapsed += Time.deltaTime;
            float t = m_Duration > 0 ? Mathf.Clamp01(m_Elapsed / m_Duration) : 1;
            m_Apply(m_Linear ? t : 1 - (1 - t) * (1 - t));
            if (t < 1) return true;
            try { m_OnComplete?.Invoke(); }
            catch (Exception e) { UnityEngine.Debug.LogException(e); }
            return false;
        }
    }
}
