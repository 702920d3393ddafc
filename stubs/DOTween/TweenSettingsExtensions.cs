// Stand-in for DG.Tweening.TweenSettingsExtensions (DOTween): the chained settings of a tween.
namespace DG.Tweening
{
    public static class TweenSettingsExtensions
    {
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { t.m_OnComplete = action; return t; }
        public static T SetEase<T>(this T t, Ease ease) where T : Tween { t.m_Ease = ease == Ease.Unset ? Ease.OutQuad : ease; return t; }
        public static T SetDelay<T>(this T t, float delay) where T : Tween { t.m_Delay = delay; return t; }
        public static T SetLoops<T>(this T t, int loops, LoopType loopType = LoopType.Restart) where T : Tween { t.m_Loops = loops; t.m_LoopType = loopType; return t; }
        public static T SetUpdate<T>(this T t, bool isIndependentUpdate) where T : Tween { t.m_Unscaled = isIndependentUpdate; return t; }
    }
}
