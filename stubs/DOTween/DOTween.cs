// Stand-in for DG.Tweening.DOTween (DOTween): the running tweens, advanced once a frame by the
// Engine's update hook; Kill by target.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public static class DOTween
    {
        static readonly List<Tween> s_Tweens = new List<Tween>();

        public static int Kill(object target, bool complete = false)
        {
            int n = 0;
            foreach (Tween t in s_Tweens.ToArray())
                if (t.IsActive() && Equals(t.m_Target, target)) { t.Kill(complete); n++; }
            return n;
        }

        public static int KillAll(bool complete = false)
        {
            Tween[] all = s_Tweens.ToArray();
            foreach (Tween t in all) t.Kill(complete);
            return all.Length;
        }

        internal static T Add<T>(T t, object target, float duration, Action start, Action<float> apply) where T : Tween
        {
            t.m_Target = target; t.m_Duration = duration; t.m_OnStart = start; t.m_Apply = apply;
            s_Tweens.Add(t);
            return t;
        }

        static void Update()
        {
            foreach (Tween t in s_Tweens.ToArray())
                if (!t.Advance()) s_Tweens.Remove(t);
        }

        internal static void Reset()
        {
            s_Tweens.Clear();
            Engine.s_UpdateHooks.Add(Update);
        }
    }
}
