// Stand-in for DG.Tweening.TweenCallback (DOTween): what a tween calls when it completes.
namespace DG.Tweening
{
    public delegate void TweenCallback();
}
