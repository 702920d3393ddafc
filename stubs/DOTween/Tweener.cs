// Stand-in for DG.Tweening.Tweener (DOTween): a tween of one value from its start to an end.
namespace DG.Tweening
{
    public class Tweener : Tween
    {
        internal Tweener() { }
    }
}
