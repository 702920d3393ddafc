// Stand-in for DG.Tweening.DOTweenAnimation (DOTween Pro): an inspector-set tween component that
// the game only fetches; it does nothing here.
using UnityEngine;

namespace DG.Tweening
{
    public class DOTweenAnimation : MonoBehaviour
    {
    }
}
