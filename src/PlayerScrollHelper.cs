/*
 * Builds a horizontal, looping carousel of character display models under this object and lets the
 * player swipe or tap through it. LoadObjects loads each character prefab shown on the main view,
 * strips its gameplay components and colliders, and lays out unlocked characters in sortId order,
 * then locked ones, around x = 0. Each frame, Update wraps items that pass minShift or maxShift to
 * the opposite end. It also turns drags and taps into DOTween moves of this whole object by whole
 * multiples of itemHorizontalSpace, and scales and lowers items by their distance from world x =
 * 0. When a move finishes, currentSelectIndex is recomputed from this object's x and the centred
 * item's UI is refreshed; moveComplete blocks new moves until then. Guide events received while
 * enabled replay the same moves or open views.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

using DG.Tweening;
using Spine.Unity;
using ZendaRa;
using ZendaRa.StrategyGameKit;
using System;
using System.Linq;
using Firebase.Analytics;

public class PlayerScrollHelper : MonoBehaviour
{

    //没滑动值
    private float minMoveGap = 50;
    //player间隔
    private float itemHorizontalSpace = 3.5f;

    // 当前角色列表
    private List<CharacterData> characterDataList;

    // 角色列表
    private List<CharacterSelectItem> itemList;

    // 已解锁角色列表
    private List<CharacterSelectItem> itemUnlockList;

    // 未解锁角色列表
    private List<CharacterSelectItem> itemLockList;

    // 最小偏移量
    private float minShift;

    // 最大偏移量
    private float maxShift;

    // 上一次位置
    private Vector3 lastPosition;

    // 移动是否完成
    private bool moveComplete = true;

    // 上一次时间
    private float lastTime;

    // 上一次选择角色下标
    private int lastSelectIndex;

    // 上一次选择角色对象
    private CharacterSelectItem lastSelectItem;

    // 缩放距离
    private float maxScaleDistance = 35f;
    // 缩小倍数
    private float scaleFractor = 1.5f;
    // 中间最低处
    private float lowPositionY = -1.8f;

    // 滑动时间
    private float slideTime;

    // 按下鼠标时间
    private float mouseDownTime;

    // 按下鼠标位置
    private Vector3 mouseDownPos;
    /// <summary>
    /// 是否滑动
    /// </summary>
    private bool isSlide;
    /// <summary>
    /// 是否点击
    /// </summary>
    private bool isClick;

    /// <summary>
    /// Index into itemList of the item currently at the carousel centre; set from the first item in
    /// Start and recomputed from this object's x whenever a move tween completes.
    /// </summary>
    private int currentSelectIndex;

    public int CurrentSelectIndex
    {
        get { return currentSelectIndex; }
        set { currentSelectIndex = value; }
    }

    /// <summary>
    /// 移动持续时间
    /// </summary>
    private float moveDuration=0.5f;

    /// <summary>
    /// Subscribes GuideUse to guide block events only while enabled; OnDisable removes the same
    /// handler, so a disabled carousel receives no guide steps.
    /// </summary>
    private void OnEnable()
    {
        Singleton<XJEventManager>.Instance.AddListener(XJEventType.GUIDE_EVENT_BLOCK, GuideUse);
    }

    private void OnDisable()
    {
        Singleton<XJEventManager>.Instance.RemoveListener(XJEventType.GUIDE_EVENT_BLOCK, GuideUse);
    }

    // Use this for initialization
    void Start()
    {
        // Order matters: LoadObjects fills itemList, which GetCurrentIndex and UnlockOrUpgrade
        // both read; calling them first would index a list that does not exist yet.
        LoadObjects();
        GetCurrentIndex();
        UnlockOrUpgrade();
        // Starts the centred item's animation coroutine with no delay; moves made later by
        // dragging or tapping pass 1 second instead.
        StartCoroutine(itemList[CurrentSelectIndex].CountAnimationStop(0f));
        //新手引导
        if (GuideManager.GuideStarts)
        {
            // Clears the static flag before starting, so the first guide step is started by only
            // one Start while the flag stays false.
            GuideManager.GuideStarts = false;
            StartCoroutine(GuideStart());
        }
    }

    //新手引导开始
    IEnumerator GuideStart()
    {
        // Waits one frame so guide step 11001 starts on the next frame rather than inside Start.
        yield return null;
        GuideManager.Instance.OnGuideStart(0, new GuideEvent("11001"));
    }

    // 加载资源
    public void LoadObjects()
    {
        // 基础化列表对象
        itemList = new List<CharacterSelectItem>();
        // 基础化已解锁角色列表
        itemUnlockList = new List<CharacterSelectItem>();
        // 基础化未解锁角色列表
        itemLockList = new List<CharacterSelectItem>();
        // 获取角色列表数据
        characterDataList = StrategyGameData.Instance.characterDataConfig.characterDataList;

        // 初始化下标
        int itemIndex = 0;
        // First pass: unlocked characters flagged for the main view, each built into a
        // display-only copy of its gameplay prefab.
        for (int i = 0; i < characterDataList.Count; i++)
        {
            // 如果当前角色能被解锁并且是在主界面显示
            if (characterDataList[i].Unlock && characterDataList[i].isMianViewDisplay)
            {
                // 创建角色资源对象
                GameObject resourceAssets = Resources.Load("Prefab/Character/" + characterDataList[i].resourceFileName) as GameObject;

                // Unlocked characters take their skin from the next level up. A stored Level of 1
                // gives characterLevel 2, which D3 formats as "002", and the grow table is keyed
                // by Id + "002". A stored Level of 0 gives 1, which falls back to skin "1".
                int characterLevel = StrategyGameData.Instance.characterDataConfig.characterDataDictionary[characterDataList[i].Id].Level + 1;

                string characterLevelString = characterLevel.ToString("D3");

                // The skin name is written onto the loaded prefab's SkeletonAnimation components
                // before Instantiate, so the new instance starts with that skin.
                SkeletonAnimation[] prefabSkeletonAnimations = resourceAssets.transform.Find("Skeleton").GetComponentsInChildren<SkeletonAnimation>();

                if (characterLevel >= 2)
                {
                    string characterItemsName = StrategyGameData.Instance.characterGrowDataConfig.characterGrowDataDictionary[characterDataList[i].Id + characterLevelString].skeletonName;
                    for (int j = 0; j < prefabSkeletonAnimations.Length; j++)
                    {
                        prefabSkeletonAnimations[j].initialSkinName = characterItemsName;
                    }
                }
                else
                {
                    for (int j = 0; j < prefabSkeletonAnimations.Length; j++)
                    {
                        prefabSkeletonAnimations[j].initialSkinName = "1";
                    }
                }

                // 实例化出对象
                GameObject itemObject = Instantiate(resourceAssets);
                // 设置父节点
                itemObject.transform.SetParent(transform);

                // 设置骨骼动画名称
                SkeletonAnimation[] skeletonAnimation = itemObject.transform.Find("Skeleton").GetComponentsInChildren<SkeletonAnimation>();
                for (int j = 0; j < skeletonAnimation.Length; j++)
                {
                    // Unlocked characters play IDLE0; the locked pass below uses IDLE2.
                    skeletonAnimation[j].AnimationName = "IDLE0";
                }

                // 取消掉DebugLog
                itemObject.transform.Find("Canvas/DebugLog").gameObject.SetActive(false);

                // 取消角色组件
                Destroy(itemObject.GetComponent<IdleMovement>());
                Destroy(itemObject.GetComponent<DeathMovement>());
                Destroy(itemObject.GetComponent<DamageMovement>());
                Destroy(itemObject.GetComponent<DodgeMovement>());
                Destroy(itemObject.GetComponent<GroundMovement>());

                // Character is disabled first because Destroy only removes a component at the end
                // of the frame; disabling it stops its Update from running in the meantime.
                itemObject.GetComponent<Character>().enabled = false;
                Destroy(itemObject.GetComponent<Character>());
                Destroy(itemObject.GetComponent<BlastUpMovement_Common>());
                Destroy(itemObject.GetComponent<AI_Mx100>());
                Destroy(itemObject.GetComponent<Attacks_Mx100>());

                // These components live on the Skeleton child, so they are fetched from that
                // child; GetComponent on the root does not search children.
                Destroy(itemObject.transform.Find("Skeleton").GetComponent<CharacterHurtBox>());
                Destroy(itemObject.transform.Find("Skeleton").GetComponent<AnimationBridge>());
                Destroy(itemObject.transform.Find("Skeleton").GetComponent<SkeletonUtility>());

                // 取消所有碰撞器
                Collider2D[] colliders = itemObject.transform.GetComponentsInChildren<Collider2D>();
                // Every Collider2D in the hierarchy is destroyed, including those on child
                // objects, which removes all 2D physics shapes from the copy.
                for (int j = 0; j < colliders.Length; j++)
                {
                    Destroy(colliders[j]);
                }

                // 挂载组件对象
                CharacterSelectItem item = itemObject.AddComponent<CharacterSelectItem>();
                // itemIndex counts creation order across both passes. It is overwritten after
                // sorting, so only the final ItemIndex values matter. The last argument marks the
                // item as unlocked.
                item.Init(SelectItemType.Character, itemIndex, characterDataList[i].MainViewSortId, characterDataList[i].Id, true);
                // 添加到已解锁角色列表
                itemUnlockList.Add(item);


                // The first two renderers get sorting orders 0 and 1, and any further ones get -1;
                // with four renderers the orders are 0, 1, -1, -1.
                MeshRenderer[] meshRenderer = new MeshRenderer[skeletonAnimation.Length];
                for (int j = 0; j < meshRenderer.Length; j++)
                {
                    meshRenderer[j] = skeletonAnimation[j].GetComponent<MeshRenderer>();
                    meshRenderer[j].sortingOrder = j;
                    if (j > 1)
                    {
                        meshRenderer[j].sortingOrder = -1;
                    }
                }


                // 角色下标递增
                itemIndex++;
            }
        }

        // 判断是否被解锁，未解锁则创建资源对象
        for (int i = 0; i < characterDataList.Count; i++)
        {
            // 判断是否被解锁，未解锁则创建资源对象
            if (!characterDataList[i].Unlock && characterDataList[i].isMianViewDisplay)
            {
                // 创建角色资源对象
                GameObject resourceAssets = Resources.Load("Prefab/Character/" + characterDataList[i].resourceFileName) as GameObject;
                // Unlike the unlocked pass, locked characters use their stored Level without
                // adding 1, so Level 2 looks up Id + "002", while Levels 0 and 1 use skin "1".
                int characterLevel = StrategyGameData.Instance.characterDataConfig.characterDataDictionary[characterDataList[i].Id].Level;

                string characterLevelString = characterLevel.ToString("D3");

                SkeletonAnimation[] prefabSkeletonAnimations = resourceAssets.transform.Find("Skeleton").GetComponentsInChildren<SkeletonAnimation>();

                if (characterLevel >= 2)
                {
                    string characterItemsName = StrategyGameData.Instance.characterGrowDataConfig.characterGrowDataDictionary[characterDataList[i].Id + characterLevelString].skeletonName;
                    for (int j = 0; j < prefabSkeletonAnimations.Length; j++)
                    {
                        prefabSkeletonAnimations[j].initialSkinName = characterItemsName;
                    }
                }
                else
                {
                    for (int j = 0; j < prefabSkeletonAnimations.Length; j++)
                    {
                        prefabSkeletonAnimations[j].initialSkinName = "1";
                    }
                }


                // 实例化出对象
                GameObject itemObject = Instantiate(resourceAssets);
                // 设置父节点
                itemObject.transform.SetParent(transform);

                // 设置骨骼动画名称
                SkeletonAnimation[] skeletonAnimation = itemObject.transform.Find("Skeleton").GetComponentsInChildren<SkeletonAnimation>();
                for (int j = 0; j < skeletonAnimation.Length; j++)
                {
                    skeletonAnimation[j].AnimationName = "IDLE2";
                }

                // 取消掉DebugLog
                itemObject.transform.Find("Canvas/DebugLog").gameObject.SetActive(false);

                // 取消角色组件
                Destroy(itemObject.GetComponent<IdleMovement>());
                Destroy(itemObject.GetComponent<DeathMovement>());
                Destroy(itemObject.GetComponent<DamageMovement>());
                Destroy(itemObject.GetComponent<DodgeMovement>());
                Destroy(itemObject.GetComponent<GroundMovement>());
                itemObject.GetComponent<Character>().enabled = false;
                Destroy(itemObject.GetComponent<Character>());
                Destroy(itemObject.GetComponent<BlastUpMovement_Common>());
                Destroy(itemObject.GetComponent<AI_Mx100>());
                Destroy(itemObject.GetComponent<Attacks_Mx100>());

                Destroy(itemObject.transform.Find("Skeleton").GetComponent<CharacterHurtBox>());
                Destroy(itemObject.transform.Find("Skeleton").GetComponent<AnimationBridge>());
                Destroy(itemObject.transform.Find("Skeleton").GetComponent<SkeletonUtility>());

                // 取消所有碰撞器
                Collider2D[] colliders = itemObject.transform.GetComponentsInChildren<Collider2D>();
                for (int j = 0; j < colliders.Length; j++)
                {
                    Destroy(colliders[j]);
                }

                // 挂载组件对象
                CharacterSelectItem item = itemObject.AddComponent<CharacterSelectItem>();
                // Passes false as the last argument, marking the item as locked; it goes into
                // itemLockList.
                item.Init(SelectItemType.Character, itemIndex, characterDataList[i].MainViewSortId, characterDataList[i].Id, false);
                // 添加到未解锁角色列表
                itemLockList.Add(item);

                MeshRenderer[] meshRenderer = new MeshRenderer[skeletonAnimation.Length];
                for (int j = 0; j < meshRenderer.Length; j++)
                {
                    meshRenderer[j] = skeletonAnimation[j].GetComponent<MeshRenderer>();
                    meshRenderer[j].sortingOrder = j;
                    if (j > 1)
                    {
                        meshRenderer[j].sortingOrder = -1;
                    }
                }

                // 角色下标递增
                itemIndex++;
            }
        }

        // 排序两个列表
        itemUnlockList.Sort((CharacterSelectItem x, CharacterSelectItem y) =>
        {
            // Both lists are sorted by the sortId that Init received from MainViewSortId, so
            // itemList holds unlocked items in sortId order followed by locked ones.
            return x.sortId.CompareTo(y.sortId);
        });

        itemLockList.Sort((CharacterSelectItem x, CharacterSelectItem y) =>
        {
            return x.sortId.CompareTo(y.sortId);
        });

        // 追加到总列表
        for (int i = 0; i < itemUnlockList.Count; i++)
        {
            itemList.Add(itemUnlockList[i]);
        }
        for (int i = 0; i < itemLockList.Count; i++)
        {
            itemList.Add(itemLockList[i]);
        }
        // 计算Item长度
        int countItem = itemList.Count / 2;
        // 遍历角色列表
        for (int i = 0; i < itemList.Count; i++)
        {
            // ItemIndex is reset to the item's final list position, which the centre index
            // arithmetic and TeamCosplay's in-place swap both rely on.
            itemList[i].ItemIndex = i;
            itemList[i].transform.Find("Canvas/Image").gameObject.SetActive(true);
            // The last Count/2 items sit left of the origin, so the row wraps around x = 0. With 5
            // items and spacing 3.5, items 0 to 4 land at 0, 3.5, 7, -7 and -3.5. With 6 items
            // they land at 0, 3.5, 7, -10.5, -7 and -3.5.
            if (i >= itemList.Count - countItem)
            {
                itemList[i].transform.localPosition = new Vector3((i - itemList.Count) * itemHorizontalSpace, 0f, 0f);
            }
            else
            {
                itemList[i].transform.localPosition = new Vector3(i * itemHorizontalSpace, 0f, 0f);
            }
        }
        // 设置偏移量
        if (itemList.Count % 2 == 0)
        {
            // minShift and maxShift are the outermost starting x values: -7 and 7 for 5 items,
            // -10.5 and 7 for 6. Update compares each item's world x against them to decide when
            // to wrap it.
            minShift = -(itemList.Count / 2) * itemHorizontalSpace;
            maxShift = ((itemList.Count / 2) - 1) * itemHorizontalSpace;
        }
        else
        {
            minShift = -(itemList.Count / 2) * itemHorizontalSpace;
            maxShift = (itemList.Count / 2) * itemHorizontalSpace;
        }
    }

    /// <summary>
    /// Runs in a fixed order each frame: wrap items, handle mouse down, drag or release, then
    /// rescale by distance. It exits early while the main menu stops raycasts or a guide view
    /// exists, which also freezes wrapping and scaling.
    /// </summary>
    private void Update()
    {
        if (HomeSceneMainMenuView.Instance != null)
        {
            if (HomeSceneMainMenuView.Instance.isStopRaycast || GuideView_.Instance != null)
                return;
        }
        for (int i = 0; i < itemList.Count; i++)
        {
            //越界角色
            if (itemList[i].transform.position.x < minShift)
            {
                // An item past the left edge is placed one spacing to the right of its cyclic
                // predecessor, which is item Count-1 for item 0. When the item is the leftmost,
                // that predecessor is the rightmost item, so the item moves to the far right end.
                int referenceIndex = i == 0 ? itemList.Count - 1 : i - 1;
                itemList[i].transform.position = new Vector3(
                    itemList[referenceIndex].transform.position.x + itemHorizontalSpace,
                    itemList[i].transform.position.y,
                    itemList[i].transform.position.z
                    );
            }
            else if (itemList[i].transform.position.x > maxShift)
            {
                // Mirror case: an item past maxShift is placed one spacing to the left of its
                // cyclic successor, which is item 0 for the last item, moving it to the far left
                // end.
                int referenceIndex = i == itemList.Count - 1 ? 0 : i + 1;
                itemList[i].transform.position = new Vector3(
                    itemList[referenceIndex].transform.position.x - itemHorizontalSpace,
                    itemList[i].transform.position.y,
                    itemList[i].transform.position.z
                    );
            }
        }

        // Mouse down records where and when the press started: lastPosition and lastTime feed the
        // drag speed, and mouseDownPos and mouseDownTime feed the tap test on release.
        if (Input.GetMouseButtonDown(0))
        {
            lastPosition = Input.mousePosition;
            lastTime = Time.time;
            mouseDownTime = Time.time;
            mouseDownPos = Input.mousePosition;
            if (moveComplete)
            {
                // The hit test only runs when no move is in progress. It keeps the
                // CharacterSelectItem of the first collider found, which is null if that collider
                // has none.
                Collider2D[] colliders = Physics2D.OverlapPointAll(Camera.main.ScreenToWorldPoint(Input.mousePosition));
                if (colliders.Length > 0)
                {
                    for (int i = 0; i < colliders.Length; i++)
                    {
                        int index = colliders[i].gameObject.layer;
                        CharacterSelectItem item = colliders[0].GetComponent<CharacterSelectItem>();
                        lastSelectItem = item;
                        break;
                    }
                }
            }
        }

        // 是否按下鼠标并且可以移动
        else if (Input.GetMouseButton(0))
        {
            // 获取X轴距离
            float gapX = Mathf.Abs(Input.mousePosition.x - lastPosition.x);
            // 当滑动距离大于设定值时
            if (gapX > minMoveGap && moveComplete)
            {
                // moveComplete is cleared at once, so later frames of the same drag start no
                // second tween until this one finishes. Speed is measured in pixels per second
                // since lastTime, divided by 200 with integer division, then clamped to 1 to 3
                // slots. For example, 300 px in 0.25 s gives 1200, then 6, then 3. A slow drag
                // still moves 1 slot.
                moveComplete = false;
                // 获取偏移量
                float moveSize = gapX / Mathf.Abs(Time.time - lastTime);
                // 判断偏移量是正数还是负数
                int direction = Input.mousePosition.x > lastPosition.x ? 1 : -1;
                // 计算偏移量
                int moveFractor = (int)moveSize / 200;
                // 设置偏移距离
                int moveGap = direction * Mathf.Clamp(moveFractor, 1, 3);

                // 创世纪移动
                BgModelMove.Instance.ModelMove(-moveGap);

                // Called with the previous centre index before the move starts; the completion
                // handler later shows the new centre's UI through UnlockOrUpgrade.
                itemList[currentSelectIndex].HideOtherCharacterUi(lastSelectIndex);

                // 移动图片到目标位置
                transform.DOMoveX(transform.position.x + (moveGap * itemHorizontalSpace), moveDuration).OnComplete(() =>
                {
                    moveComplete = true;
                    // Snaps x to a whole multiple of the spacing by truncating toward zero: 7.0
                    // stays 7, while 6.99 would become 3.5.
                    transform.position = new Vector3((int)(transform.position.x / itemHorizontalSpace) * itemHorizontalSpace, transform.position.y, 0f);
                    // The centre index is minus x measured in slots, taken modulo Count and folded
                    // into 0..Count-1. With 5 items and this object starting at x = 0, x = 7 gives
                    // -2, then 3, so item 3, laid out at local -7, is the one brought to x = 0.
                    int index = (int)(-transform.position.x / itemHorizontalSpace) % (itemList.Count);
                    if (index < 0)
                    {
                        index += itemList.Count;
                    }
                    CurrentSelectIndex = index;
                    lastSelectIndex = CurrentSelectIndex;
                    UnlockOrUpgrade();
                    if (itemList[CurrentSelectIndex].isUnlock)
                    {
                        StartCoroutine(itemList[CurrentSelectIndex].CountAnimationStop(1f));
                    }
                    // Resets the reference point to the pointer position at completion, so a drag
                    // that is still held must move another 50 pixels from there to trigger the
                    // next move.
                    lastPosition = Input.mousePosition;
                });
                // lastTime is reset when the move starts, so the next move's speed is measured
                // from this moment.
                lastTime = Time.time;
            }
        }
        else if (Input.GetMouseButtonUp(0))
        {

            // On release, a press counts as a tap only if it lasted at most 0.2 s and the pointer
            // moved at most 1 pixel horizontally from where it went down.
            slideTime = Mathf.Abs(Time.time - mouseDownTime);
            float FingerSlideDistance = Mathf.Abs(Input.mousePosition.x - mouseDownPos.x);
            //如果滑动时间小于0.2s，则不算滑动
            if (slideTime > 0.2f)
            {
                isSlide = true;
            }
            else
            {
                isSlide = false;
            }
            if (FingerSlideDistance > 1f)
            {
                isClick = false;
            }
            else
            {
                isClick = true;
            }
            // Only the first collider under the pointer is handled; the loop reads colliders[0]
            // and exits after one pass.
            Collider2D[] colliders = Physics2D.OverlapPointAll(Camera.main.ScreenToWorldPoint(Input.mousePosition));
            if (colliders.Length > 0)
            {
                for (int i = 0; i < colliders.Length; i++)
                {
                    int index = colliders[i].gameObject.layer;
                    CharacterSelectItem item = colliders[0].GetComponent<CharacterSelectItem>();
                    lastSelectItem = item;
                    if (item != null && item.itemType == SelectItemType.Character)
                    {
                        // lastSelectItem was just set to item, so this test reduces to a quick,
                        // stationary tap made while no move is running.
                        if (lastSelectItem == item && !isSlide && isClick && moveComplete)
                        {
                            //当前位置
                            if (item.ItemIndex == CurrentSelectIndex)
                            {
                                //获取记忆人偶的Item判断浏览的角色是否已解锁
                                if (StrategyGameData.Instance.characterDataConfig.characterDataDictionary[item.CharacterId].Unlock)
                                {
                                    // Tapping the centred item opens the upgrade view for an
                                    // unlocked character, passing TeamCosplay as a callback that
                                    // takes the item; a locked character opens the unlock view
                                    // instead.
                                    Singleton<ContextManager>.Instance.Push(new UpgradePlayerContext(item, TeamCosplay));
                                }
                                else
                                {
                                    Singleton<ContextManager>.Instance.Push(new UnlockPlayerContext(item));
                                }
                            }
                            else//滚动结束
                            {
                                // Tapping a neighbour scrolls it to the centre. differencePos is
                                // the gap in slots from the centred item to the tapped one. Values
                                // near ±1 or ±2 pick that many slots; anything else leaves moveGap
                                // at 0, and the tween runs without moving. Example: with the
                                // centre at local 0 and the tapped item at 3.5, the gap is -1, so
                                // this object moves 3.5 to the left.
                                int moveGap = 0;
                                float differencePos = (itemList[currentSelectIndex].transform.localPosition.x - item.transform.localPosition.x) / itemHorizontalSpace;
                                if (differencePos < -0.98f && differencePos >= -1.1f)
                                {
                                    moveGap = -1;
                                }
                                else if (differencePos > 0.99f && differencePos <= 1.1f)
                                {
                                    moveGap = 1;
                                }
                                else if (differencePos < -1.98f && differencePos >= -2.1f)
                                {
                                    moveGap = -2;
                                }
                                else if (differencePos > 1.99f && differencePos <= 2.1f)
                                {
                                    moveGap = 2;
                                }

                                itemList[currentSelectIndex].HideOtherCharacterUi(lastSelectIndex);
                                // 创世纪移动
                                BgModelMove.Instance.ModelMove(-moveGap);

                                moveComplete = false;
                                // 移动图片到目标位置
                                transform.DOMoveX(transform.position.x + (moveGap * itemHorizontalSpace), moveDuration).OnComplete(() =>
                                {
                                    moveComplete = true;
                                    // Same completion steps as the drag move, except that
                                    // lastPosition is not reset.
                                    transform.position = new Vector3((int)(transform.position.x / itemHorizontalSpace) * itemHorizontalSpace, transform.position.y, 0f);
                                    int index = (int)(-transform.position.x / itemHorizontalSpace) % (itemList.Count);
                                    if (index < 0)
                                    {
                                        index += itemList.Count;
                                    }
                                    CurrentSelectIndex = index;
                                    lastSelectIndex = CurrentSelectIndex;
                                    UnlockOrUpgrade();
                                    if (itemList[CurrentSelectIndex].isUnlock)
                                    {
                                        StartCoroutine(itemList[CurrentSelectIndex].CountAnimationStop(1f));
                                    }
                                });
                            }

                        }
                    }//魔法实验室
                    else if (item != null && item.itemType == SelectItemType.Shop && lastSelectItem == item && !isSlide && isClick)
                    {

                        // Shop, Tower and Player items react to the same quick, stationary tap
                        // whether or not a move is running; Tower and Player both open
                        // PlayerInformationContext.
                        Singleton<ContextManager>.Instance.Push(new MagicLabContext());

                    }
                    else if (item != null && item.itemType == SelectItemType.Tower && lastSelectItem == item && !isSlide && isClick)
                    {
                        Singleton<ContextManager>.Instance.Push(new PlayerInformationContext());
                    }
                    else if (item != null && item.itemType == SelectItemType.Player && lastSelectItem == item && !isSlide && isClick)
                    {
                        Singleton<ContextManager>.Instance.Push(new PlayerInformationContext());
                    }
                    break;
                }
            }
        }

        for (int i = 0; i < itemList.Count; i++)
        {
            // Uses world x, so distance is measured from world x = 0 whatever this object's own
            // offset is.
            float distance = Mathf.Abs(itemList[i].transform.position.x);
            if (distance < maxScaleDistance)
            {
                // Scale shrinks linearly from 1.5 at distance 0 to 0 at 35 units; at 3.5 units it
                // is 1.5 * 0.9 = 1.35. Items at 35 units or farther keep their previous scale and
                // y.
                itemList[i].transform.localScale = Vector3.one * scaleFractor * Mathf.Clamp((1 - (distance / maxScaleDistance)), 0f, 1f);
                // The y factor is 1.1 - 2d/35 clamped to 0..1. Items within 1.75 units sit at
                // -1.8, those at 3.5 units sit at -1.62, and from 19.25 units on they sit at 0.
                float positionY = lowPositionY * Mathf.Clamp((1.1f - (distance / maxScaleDistance) * 2), 0f, 1f);
                itemList[i].transform.localPosition = new Vector3(itemList[i].transform.localPosition.x, positionY, 0f);
            }
        }

    }

    // 解锁升级
    private void UnlockOrUpgrade()
    {
        // Shows the UI of the centred item, passing that item's own index.
        itemList[currentSelectIndex].DisplayCurrentCharacterUi(currentSelectIndex);
    }

    // 获取当前角色下标
    private void GetCurrentIndex()
    {
        // After LoadObjects renumbers the items, itemList[0].ItemIndex is 0, so the first item in
        // sorted order, laid out at x = 0, starts as the centre.
        currentSelectIndex = itemList[0].ItemIndex;
    }

    //替换角色
    public void TeamCosplay(CharacterSelectItem hsi)
    {
        // Rebuilds one carousel item as a fresh unlocked instance of the same character. Its
        // position, index, sortId and id are read before the old object is destroyed. The new
        // object is built as in LoadObjects, with the skin for Level + 1, and replaces the old
        // entry at the same itemList index.
        Vector3 lastPos = hsi.transform.localPosition;
        int index = hsi.ItemIndex;
        int sortId = hsi.sortId;
        string characterId = hsi.CharacterId;
        Destroy(hsi.gameObject);
        GameObject resourceAssets = Resources.Load("Prefab/Character/" + StrategyGameData.Instance.characterDataConfig.characterDataDictionary[characterId].resourceFileName) as GameObject;

        int characterLevel = StrategyGameData.Instance.characterDataConfig.characterDataDictionary[characterId].Level + 1;

        string characterLevelString = characterLevel.ToString("D3");
        string characterItemsName = string.Empty;
        // characterLevel 1, meaning a stored Level of 0, uses skin "1"; higher levels look up Id +
        // the D3 level, so a stored Level of 2 becomes "003".
        if (characterLevel <= 1)
        {
            characterItemsName = "1";
        }
        else
        {
            characterItemsName = StrategyGameData.Instance.characterGrowDataConfig.characterGrowDataDictionary[characterId + characterLevelString].skeletonName;
        }

        SkeletonAnimation[] prefabSkeletonAnimations = resourceAssets.transform.Find("Skeleton").GetComponentsInChildren<SkeletonAnimation>();
        for (int j = 0; j < prefabSkeletonAnimations.Length; j++)
        {
            prefabSkeletonAnimations[j].initialSkinName = characterItemsName;
        }

        // 实例化出对象
        GameObject itemTeamObject = Instantiate(resourceAssets);
        // 设置父节点
        itemTeamObject.transform.SetParent(this.transform);
        // Restores the old local position so the new model takes the same slot; while it is within
        // 35 units, Update reapplies its scale and y on the next frame.
        itemTeamObject.transform.localPosition = lastPos;
        // 设置骨骼动画名称
        SkeletonAnimation[] skeletonAnimationTeam = itemTeamObject.transform.Find("Skeleton").GetComponentsInChildren<SkeletonAnimation>();
        for (int j = 0; j < skeletonAnimationTeam.Length; j++)
        {
            skeletonAnimationTeam[j].AnimationName = "IDLE0";
        }
        itemTeamObject.transform.Find("Canvas/Image").gameObject.SetActive(true);
        // 取消掉DebugLog
        itemTeamObject.transform.Find("Canvas/DebugLog").gameObject.SetActive(false);

        // 取消角色组件
        Destroy(itemTeamObject.GetComponent<IdleMovement>());
        Destroy(itemTeamObject.GetComponent<DeathMovement>());
        Destroy(itemTeamObject.GetComponent<DamageMovement>());
        Destroy(itemTeamObject.GetComponent<DodgeMovement>());
        Destroy(itemTeamObject.GetComponent<GroundMovement>());
        Destroy(itemTeamObject.GetComponent<Character>());
        Destroy(itemTeamObject.GetComponent<BlastUpMovement_Common>());
        Destroy(itemTeamObject.GetComponent<AI_Mx100>());
        Destroy(itemTeamObject.GetComponent<Attacks_Mx100>());

        Destroy(itemTeamObject.transform.Find("Skeleton").GetComponent<CharacterHurtBox>());
        Destroy(itemTeamObject.transform.Find("Skeleton").GetComponent<AnimationBridge>());
        Destroy(itemTeamObject.transform.Find("Skeleton").GetComponent<SkeletonUtility>());

        // 取消所有碰撞器
        Collider2D[] collidersTeam = itemTeamObject.transform.GetComponentsInChildren<Collider2D>();
        for (int j = 0; j < collidersTeam.Length; j++)
        {
            Destroy(collidersTeam[j]);
        }

        // 挂载组件对象
        CharacterSelectItem itemTeam = itemTeamObject.AddComponent<CharacterSelectItem>();
        // Keeps the old index and sortId so that itemList order and the centre index arithmetic
        // still hold.
        itemTeam.Init(SelectItemType.Character, index, sortId, characterId, true);
        // The item is swapped in place at index, which equals the old item's list position because
        // LoadObjects set ItemIndex from it.
        itemList.RemoveAt(index);
        itemList.Insert(index, itemTeam);
        UpgradePlayerContext uc = new UpgradePlayerContext(itemTeam,TeamCosplay);
    }


    //新手引导
    private void GuideUse(object sender, EventArgs e)
    {
        // Expects the EventArgs to be a GuideEvent; any other type throws InvalidCastException at
        // this cast.
        GuideEvent model = (GuideEvent)e;

        // Looks up the guide's target by path under this object; the result is used only by step
        // 12001.
        Transform itemTransform = transform.Find(model.GuideGameObj);

        switch (model.GuideId)
        {
            // Steps 11008, 14008 and 17008 restart the guide at step 11001 on the next frame.
            case "11008":
            case "14008":
            case "17008":
                StartCoroutine(GuideStart());
                break;
            // Step 12001 runs the same tap-to-neighbour move toward the guide target, then posts
            // step 12002 once the tween completes.
            case "12001":
                lastSelectIndex = currentSelectIndex;

                int moveGap = 0;
                float differencePos = (itemList[currentSelectIndex].transform.localPosition.x - itemTransform.localPosition.x) / itemHorizontalSpace;
                if (differencePos < -0.98f && differencePos >= -1.1f)
                {
                    moveGap = -1;
                }
                else if (differencePos > 0.99f && differencePos <= 1.1f)
                {
                    moveGap = 1;
                }
                else if (differencePos < -1.98f && differencePos >= -2.1f)
                {
                    moveGap = -2;
                }
                else if (differencePos > 1.99f && differencePos <= 2.1f)
                {
                    moveGap = 2;
                }

                itemList[currentSelectIndex].HideOtherCharacterUi(lastSelectIndex);
                // 创世纪移动
                BgModelMove.Instance.ModelMove(-moveGap);

                moveComplete = false;
                // 移动图片到目标位置
                transform.DOMoveX(transform.position.x + (moveGap * itemHorizontalSpace), moveDuration).OnComplete(() =>
                {
                    moveComplete = true;
                    transform.position = new Vector3((int)(transform.position.x / itemHorizontalSpace) * itemHorizontalSpace, transform.position.y, 0f);
                    int index = (int)(-transform.position.x / itemHorizontalSpace) % (itemList.Count);
                    if (index < 0)
                    {
                        index += itemList.Count;
                    }
                    CurrentSelectIndex = index;
                    lastSelectIndex = CurrentSelectIndex;
                    UnlockOrUpgrade();
                    if (itemList[CurrentSelectIndex].isUnlock)
                    {
                        StartCoroutine(itemList[CurrentSelectIndex].CountAnimationStop(1f));
                    }
                    // Posting from the completion handler keeps step 12002 from starting before
                    // the carousel has settled and the centre index is updated.
                    Singleton<XJEventManager>.Instance.PostNotification(XJEventType.GUIDE_EVENT_START, this, new GuideEvent("12002"));
                });
                break;
            // Steps 15001, 21001 and 19001 open a view and post the next step straight away.
            case "15001":
                Singleton<ContextManager>.Instance.Push(new MagicLabContext());
                Singleton<XJEventManager>.Instance.PostNotification(XJEventType.GUIDE_EVENT_START, this, new GuideEvent("15002"));
                break;
            case "21001":
                Singleton<ContextManager>.Instance.Push(new MagicLabContext());
                Singleton<XJEventManager>.Instance.PostNotification(XJEventType.GUIDE_EVENT_START, this, new GuideEvent("21002"));
                break;
            case "19001":
                Singleton<ContextManager>.Instance.Push(new PlayerInformationContext());
                Singleton<XJEventManager>.Instance.PostNotification(XJEventType.GUIDE_EVENT_START, this, new GuideEvent("19002"));
                break;
            case "20001":
                // Step 20001 uses this transform's first child, which depends on hierarchy order
                // rather than on currentSelectIndex.
                CharacterSelectItem firstItem = transform.GetChild(0).GetComponent<CharacterSelectItem>();
                Singleton<ContextManager>.Instance.Push(new UpgradePlayerContext(firstItem, TeamCosplay));
                Singleton<XJEventManager>.Instance.PostNotification(XJEventType.GUIDE_EVENT_START, this, new GuideEvent("20002"));
                break;
            default:
                break;
        }
    }

}
