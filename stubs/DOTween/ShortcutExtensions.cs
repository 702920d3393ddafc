// Stand-in for DG.Tweening.ShortcutExtensions (DOTween): the tweens the game starts on a Transform
// and on a UI Graphic.
using System;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        static readonly System.Random s_Shake = new System.Random(1);

        static float Snap(float v, bool snapping) => snapping ? Mathf.Round(v) : v;
        static Vector3 Snap(Vector3 v, bool snapping) => snapping ? new Vector3(Mathf.Round(v.x), Mathf.Round(v.y), Mathf.Round(v.z)) : v;

        static Tweener Value(Transform target, float duration, Func<float> get, Action<float> set, float end, bool snapping)
        {
            float from = 0;
            return DOTween.Add(target, duration, false, () => from = get(), k => set(Snap(from + (end - from) * k, snapping)));
        }

        public static Tweener DOMoveX(this Transform t, float end, float duration, bool snapping = false) =>
            Value(t, duration, () => t.position.x, x => t.position = new Vector3(x, t.position.y, t.position.z), end, snapping);
        public static Tweener DOMoveY(this Transform t, float end, float duration, bool snapping = false) =>
            Value(t, duration, () => t.position.y, y => t.position = new Vector3(t.position.x, y, t.position.z), end, snapping);
        public static Tweener DOLocalMoveY(this Transform t, float end, float duration, bool snapping = false) =>
            Value(t, duration, () => t.localPosition.y, y => t.localPosition = new Vector3(t.localPosition.x, y, t.localPosition.z), end, snapping);

        // A jump goes straight to the end while numJumps arcs of jumpPower height rise above that line.
        static Tweener Jump(Transform t, bool local, Vector3 end, float jumpPower, int numJumps, float duration, bool snapping)
        {
            Vector3 from = Vector3.zero;
            return DOTween.Add(t, duration, true, () => from = local ? t.localPosition : t.position, k =>
            {
                float f = k * Mathf.Max(numJumps, 1) % 1;
                Vector3 p = Snap(from + (end - from) * k + Vector3.up * (jumpPower * 4 * f * (1 - f)), snapping);
                if (local) t.localPosition = p; else t.position = p;
            });
        }
        public static Tween DOJump(this Transform t, Vector3 end, float jumpPower, int numJumps, float duration, bool snapping = false) =>
            Jump(t, false, end, jumpPower, numJumps, duration, snapping);
        public static Tween DOLocalJump(this Transform t, Vector3 end, float jumpPower, int numJumps, float duration, bool snapping = false) =>
            Jump(t, true, end, jumpPower, numJumps, duration, snapping);

        // Random offsets within strength around the start position (shrinking with fadeOut), back
        // at the start when done.
        public static Tweener DOShakePosition(this Transform t, float duration, Vector3 strength, int vibrato, float randomness, bool snapping, bool fadeOut)
        {
            Vector3 from = Vector3.zero;
            return DOTween.Add(t, duration, true, () => from = t.localPosition, k =>
            {
                float amount = k >= 1 ? 0 : fadeOut ? 1 - k : 1;
                // This stub ignores vibrato and randomness and draws a new random offset on every
                // update from a generator with a fixed seed. DOTween instead uses vibrato for the
                // number of shakes and randomness for how far the shake directions vary.
                var r = new Vector3((float)s_Shake.NextDouble() * 2 - 1, (float)s_Shake.NextDouble() * 2 - 1, (float)s_Shake.NextDouble() * 2 - 1);
                t.localPosition = Snap(from + Vector3.Scale(strength, r) * amount, snapping);
            });
        }

        public static int DOKill(this Component target, bool complete = false) => DOTween.Kill(target, complete);

        public static Tweener DOColor(this Graphic g, Color end, float duration)
        {
            Color from = default(Color);
            return DOTween.Add(g, duration, false, () => from = g.color, k => g.color = Color.Lerp(from, end, k));
        }
    }
}
