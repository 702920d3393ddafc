// Stand-in for DG.Tweening.ShortcutExtensions (DOTween): the tweens on a Transform, on a UI
// Graphic and on a SpriteRenderer that the game starts.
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

        static Tweener Value(object target, float duration, Func<float> get, Action<float> set, float end, bool snapping)
        {
            float from = 0;
            return DOTween.Add(new Tweener(), target, duration, () => from = get(), t => set(Snap(from + (end - from) * t, snapping)));
        }

        static Tweener Vector(object target, float duration, Func<Vector3> get, Action<Vector3> set, Vector3 end, bool snapping)
        {
            Vector3 from = Vector3.zero;
            return DOTween.Add(new Tweener(), target, duration, () => from = get(), t => set(Snap(from + (end - from) * t, snapping)));
        }

        static Vector3 WithX(Vector3 v, float x) => new Vector3(x, v.y, v.z);
        static Vector3 WithY(Vector3 v, float y) => new Vector3(v.x, y, v.z);

        public static Tweener DOMove(this Transform t, Vector3 end, float duration, bool snapping = false) =>
            Vector(t, duration, () => t.position, v => t.position = v, end, snapping);
        public static Tweener DOMoveX(this Transform t, float end, float duration, bool snapping = false) =>
            Value(t, duration, () => t.position.x, x => t.position = WithX(t.position, x), end, snapping);
        public static Tweener DOMoveY(this Transform t, float end, float duration, bool snapping = false) =>
            Value(t, duration, () => t.position.y, y => t.position = WithY(t.position, y), end, snapping);
        public static Tweener DOLocalMove(this Transform t, Vector3 end, float duration, bool snapping = false) =>
            Vector(t, duration, () => t.localPosition, v => t.localPosition = v, end, snapping);
        public static Tweener DOLocalMoveY(this Transform t, float end, float duration, bool snapping = false) =>
            Value(t, duration, () => t.localPosition.y, y => t.localPosition = WithY(t.localPosition, y), end, snapping);
        public static Tweener DOScale(this Transform t, Vector3 end, float duration) =>
            Vector(t, duration, () => t.localScale, v => t.localScale = v, end, false);
        public static Tweener DOScale(this Transform t, float end, float duration) => t.DOScale(Vector3.one * end, duration);
        public static Tweener DORotate(this Transform t, Vector3 end, float duration) =>
            Vector(t, duration, () => t.eulerAngles, v => t.rotation = Quaternion.Euler(v), end, false);

        // A jump moves straight to the end while numJumps arcs of jumpPower height rise above that line.
        static Sequence Jump(Transform t, bool local, Vector3 end, float jumpPower, int numJumps, float duration, bool snapping)
        {
            Vector3 from = Vector3.zero;
            return DOTween.Add(new Sequence(), t, duration, () => from = local ? t.localPosition : t.position, k =>
            {
                float f = k * Mathf.Max(numJumps, 1) % 1;
                Vector3 p = Snap(from + (end - from) * k + Vector3.up * (jumpPower * 4 * f * (1 - f)), snapping);
                if (local) t.localPosition = p; else t.position = p;
            }).SetEase(Ease.Linear);
        }
        public static Sequence DOJump(this Transform t, Vector3 end, float jumpPower, int numJumps, float duration, bool snapping = false) =>
            Jump(t, false, end, jumpPower, numJumps, duration, snapping);
        public static Sequence DOLocalJump(this Transform t, Vector3 end, float jumpPower, int numJumps, float duration, bool snapping = false) =>
            Jump(t, true, end, jumpPower, numJumps, duration, snapping);

        // Random offsets within strength around the start position (shrinking with fadeOut), back
        // at the start when done.
        public static Tweener DOShakePosition(this Transform t, float duration, Vector3 strength, int vibrato = 10, float randomness = 90, bool snapping = false, bool fadeOut = true)
        {
            Vector3 from = Vector3.zero;
            return DOTween.Add(new Tweener(), t, duration, () => from = t.localPosition, k =>
            {
                float amount = k >= 1 ? 0 : fadeOut ? 1 - k : 1;
                Vector3 r = new Vector3((float)s_Shake.NextDouble() * 2 - 1, (float)s_Shake.NextDouble() * 2 - 1, (float)s_Shake.NextDouble() * 2 - 1);
                t.localPosition = Snap(from + Vector3.Scale(strength, r) * amount, snapping);
            }).SetEase(Ease.Linear);
        }
        public static Tweener DOShakePosition(this Transform t, float duration, float strength = 1, int vibrato = 10, float randomness = 90, bool snapping = false, bool fadeOut = true) =>
            t.DOShakePosition(duration, Vector3.one * strength, vibrato, randomness, snapping, fadeOut);

        public static Tweener DOPunchScale(this Transform t, Vector3 punch, float duration, int vibrato = 10, float elasticity = 1)
        {
            Vector3 from = Vector3.zero;
            return DOTween.Add(new Tweener(), t, duration, () => from = t.localScale,
                k => t.localScale = from + punch * (Mathf.Sin(k * Mathf.PI * Mathf.Max(vibrato, 1)) * (1 - k))).SetEase(Ease.Linear);
        }

        static Tweener ColorTo(object target, float duration, Func<Color> get, Action<Color> set, Func<Color, Color> end)
        {
            Color from = default(Color), to = default(Color);
            return DOTween.Add(new Tweener(), target, duration, () => { from = get(); to = end(from); }, k => set(Color.Lerp(from, to, k)));
        }

        public static Tweener DOColor(this Graphic g, Color end, float duration) => ColorTo(g, duration, () => g.color, c => g.color = c, c => end);
        public static Tweener DOFade(this Graphic g, float end, float duration) => ColorTo(g, duration, () => g.color, c => g.color = c, c => new Color(c.r, c.g, c.b, end));
        public static Tweener DOColor(this SpriteRenderer r, Color end, float duration) => ColorTo(r, duration, () => r.color, c => r.color = c, c => end);
        public static Tweener DOFade(this SpriteRenderer r, float end, float duration) => ColorTo(r, duration, () => r.color, c => r.color = c, c => new Color(c.r, c.g, c.b, end));
    }
}
