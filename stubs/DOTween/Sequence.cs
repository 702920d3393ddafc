// Stand-in for DG.Tweening.Sequence (DOTween): what DOJump returns; here it is a tween like any
// other, its jumps worked out in one step.
namespace DG.Tweening
{
    public class Sequence : Tween
    {
        internal Sequence() { }
    }
}
