/*
 * Bobs the object 0.1 local units up and back down, one second each way, forever, because each
 * tween's OnComplete starts the other.
 */
using DG.Tweening;
using UnityEngine;

public class MagicBookMove : MonoBehaviour
{
    private float originalPosY;
    private float targetPosY;

    private void Start()
    {
        originalPosY = transform.localPosition.y;
        targetPosY = transform.localPosition.y + 0.1f;
        MoveToTargetPos();
    }

    private void MoveToTargetPos()
    {
        transform.DOLocalMoveY(targetPosY, 1).OnComplete(() => MoveToOriginalPos());
    }

    private void MoveToOriginalPos()
    {
        transform.DOLocalMoveY(originalPosY, 1).OnComplete(() => MoveToTargetPos());
    }
}
