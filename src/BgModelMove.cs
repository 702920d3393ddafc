/*
 * Scrolls a ring of seven background models sideways. Start lays the "ren" children out 3.5 units
 * apart and derives wrap bounds from their count. ModelMove tweens this parent along x, and Update
 * then moves any child that crossed a bound to the far end of the row and lifts each child by its
 * closeness to world x = 0. Instance is set only while the component is enabled, so callers reach
 * ModelMove through it.
 */
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;
using ZendaRa.StrategyGameKit;

public class BgModelMove : MonoBehaviour
{

    public static BgModelMove Instance;

    List<GameObject> bgModelList;
    float itemHorizontalSpace = 3.5f;   //水平间距
    float itemHorizontalSpaceOffset = 0.6f;
    /// <summary>
    /// Children this far or farther from world x = 0 are not lifted in Update.
    /// </summary>
    float maxScaleDistance = 15f;    //缩放边界值（Item初始位置绝对值）                  
    float minShift; //左右边界（水平位置）
    float maxShift; //左右越界（水平位置）  

    GameObject bgModel0;
    GameObject bgModel1;
    GameObject bgModel2;
    GameObject bgModel3;
    GameObject bgModel4;
    GameObject bgModel5;
    GameObject bgModel6;

    void OnEnable()
    {
        Instance = this;
    }

    void OnDisable()
    {
        Instance = null;
    }

    void Start()
    {
        bgModelList = new List<GameObject>();

        bgModel0 = transform.Find("ren").gameObject;
        bgModel1 = transform.Find("ren (1)").gameObject;
        bgModel2 = transform.Find("ren (2)").gameObject;
        bgModel3 = transform.Find("ren (3)").gameObject;
        bgModel4 = transform.Find("ren (4)").gameObject;
        bgModel5 = transform.Find("ren (5)").gameObject;
        bgModel6 = transform.Find("ren (6)").gameObject;

        bgModelList.Add(bgModel0);
        bgModelList.Add(bgModel1);
        bgModelList.Add(bgModel2);
        bgModelList.Add(bgModel3);
        bgModelList.Add(bgModel4);
        bgModelList.Add(bgModel5);
        bgModelList.Add(bgModel6);

        for (int i = 0; i < bgModelList.Count; i++)
        {
            // World x = i * 3.5 + 0.6, giving 0.6, 4.1 … 21.6 for seven children.
            bgModelList[i].transform.position = new Vector3(i * itemHorizontalSpace + itemHorizontalSpaceOffset, 0, 3.6f);
        }

        // Unary minus applies before the integer division, which truncates toward zero: with 7
        // children -7/2 = -3, so the bounds are -10.5 and 10.5; with 6 they would be -10.5 and 7.
        if (bgModelList.Count % 2 == 0)
        {
            minShift = (-bgModelList.Count / 2) * itemHorizontalSpace;
            maxShift = ((bgModelList.Count / 2) - 1) * itemHorizontalSpace;
        }
        else
        {
            minShift = (-bgModelList.Count / 2) * itemHorizontalSpace;
            maxShift = (bgModelList.Count / 2) * itemHorizontalSpace;
        }
    }

    void Update()
    {
        for (int i = 0; i < bgModelList.Count; ++i)
        {
            // A child past the left bound goes one spacing right of its list predecessor, the last
            // child for index 0, keeping the list order as a ring.
            if (bgModelList[i].transform.position.x < minShift)
            {
                int j;
                if (i == 0)
                {
                    j = bgModelList.Count - 1;
                }
                else
                {
                    j = i - 1;
                }
                bgModelList[i].transform.position = new Vector3(bgModelList[j].transform.position.x + itemHorizontalSpace, bgModelList[i].transform.position.y, bgModelList[i].transform.position.z);
            }
            else if (bgModelList[i].transform.position.x > maxShift)
            {
                int j;
                if (i == bgModelList.Count - 1)
                {
                    j = 0;
                }
                else
                {
                    j = i + 1;
                }
                // Mirror case: the child goes one spacing left of its successor, the first child
                // following the last.
                bgModelList[i].transform.position = new Vector3(bgModelList[j].transform.position.x - itemHorizontalSpace, bgModelList[i].transform.position.y, bgModelList[i].transform.position.z);
            }
        }


        for (int i = 0; i < bgModelList.Count; ++i)
        {
            // Local y falls linearly with distance from world x = 0: distance 0 gives 1, 7.5 gives
            // 0.5; children at 15 or more keep their last y.
            float distance = Mathf.Abs(bgModelList[i].transform.position.x);
            if (distance < maxScaleDistance)
            {
                float scale = Mathf.Clamp(1 - distance / maxScaleDistance, 0f, 1f);
                bgModelList[i].transform.localPosition = new Vector3(bgModelList[i].transform.localPosition.x, scale, 3.6f);
            }
        }
    }

    public void ModelMove(int moveSize)
    {
        transform.DOMoveX(transform.position.x + moveSize * itemHorizontalSpace, 0.5f).OnComplete(delegate
        {
            // Snaps to a whole number of spacings by truncating toward zero: 7.2 / 3.5 ≈ 2.06
            // becomes 2, so x = 7; -7.2 becomes -7.
            transform.position = new Vector3((int)(transform.position.x / itemHorizontalSpace) * itemHorizontalSpace, transform.position.y, transform.position.z);
        });
    }
}
