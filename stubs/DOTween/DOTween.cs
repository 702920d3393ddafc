// Stand-in for DG.Tweening.DOTween (DOTween): the running tweens, advanced once a frame by the
// Engine's update hook.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public static class DOTween
    {
        static readonly List<Tween> s_Tweens = new List<Tween>();

        internal static Tweener Add(UnityEngine.Object target, float duration, bool linear, Action start, Action<float> apply)
        {
            var t = new Tweener { m_Target = target, m_Duration = duration, m_Linear = linear, m_OnStart = start, m_Apply = apply };
            s_Tweens.Add(t);
            return t;
        }

        // Ends the target's running tweens, first at their end values when complete is set.
        internal static int Kill(UnityEngine.Object target, bool complete)
        {
            Tween[] killed = s_Tweens.FindAll(t => t.m_Target == target).ToArray();
            foreach (Tween t in killed)
            {
                s_Tweens.Remove(t);
                if (complete) t.Complete();
            }
            return killed.Length;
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
