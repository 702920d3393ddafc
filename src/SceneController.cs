/*
 * Turns each frame's touches into two gestures: a drag that starts on a CombatSkillItem collider
 * aims a skill, and a drag that starts anywhere else pans a camera-followed target sideways.
 * Update sends each touch phase to TouchDown, TouchMove and TouchUp, which share the skillFingerId
 * and touchFingerId slots, so at most one finger aims and one finger pans at a time. While aiming,
 * a particle preview (moveObject) and a box collider (colliderObj) are created, moved to a ground
 * or sky point on each move, and the preview is rebuilt once per particle cycle after
 * WaitForPreviewRefresh sets allowPlay. On lift, the skill is posted through XJEventManager unless
 * CanReleaseSkill finds a MagicArea collider under the pointer, and both objects are destroyed;
 * isSkillRelease then stays false until SKILL_RELEASE_END arrives, which blocks a new preview.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using ZendaRa;

/// <summary>
/// 场景管理类
/// </summary>
public class SceneController : MonoBehaviour
{
    /// <summary>
    /// Set in OnEnable and cleared in OnDisable, so it is null whenever no controller is enabled.
    /// </summary>
    public static SceneController Instance;

    // Touch屏幕移动速度
    public float horizontalSpeed = 100f;
    // 场景左右限定范围:周围敌人的视角不能在场景之外!
    public float worldLeftLimit = 0.0f;

    // 背景可移动到的最右端位置:权宜之计!
    public float worldRightLimit = 20.0f;

    // Camera
    public Camera mainCamera;

    // 是否有手指按压着
    private int touchFingerId = -1;
    // 按在技能上的手指
    private int skillFingerId = -1;
    // 技能是否按下抬起过
    public bool isSkillRelease = true;
    // 按压屏幕状态
    private bool mousePressStatus;

    // 当前拖动的技能
    private CombatSkillItem skillInfo;
    // 当前拖动的对象
    private GameObject moveObject;

    /// <summary>
    /// 垂直移动速度
    /// </summary>
    public float verticalSpeed = 1f;

    /// <summary>
    /// Time of the last preview rebuild. It is seeded in Start and updated only by the periodic
    /// refresh in TouchMove.
    /// </summary>
    private float lastTime;
    private float curTime;
    private float skillCdTime;
    /// <summary>
    /// Main duration of the current preview's particle system, read when the preview is first
    /// created. It is both the coroutine's wait and the interval between rebuilds.
    /// </summary>
    private float duration;
    /// <summary>
    /// Gates the periodic rebuild. It is cleared when a skill finger lands and on release, and set
    /// only by WaitForPreviewRefresh.
    /// </summary>
    private bool allowPlay = false;
    /// <summary>
    /// 记录发射位置
    /// </summary>
    private Vector3 targetPosition;
    /// <summary>
    /// 碰撞盒子源
    /// </summary>
    private GameObject colliderObj;


    /// <summary>
    /// Moved by the pan gesture and followed by the camera (see Start). Its x is clamped and its y
    /// and z are forced to 0 on every pan.
    /// </summary>
    public Transform targetObj;
    /// <summary>
    /// Holds the latest flag passed to OnApplicationFocus: true while the application has focus.
    /// </summary>
    private bool paused = false;

    /// <summary>
    /// 当前屏幕在世界坐标中的宽度
    /// </summary>
    private float worldWidthOfScreen;
    /// <summary>
    /// 屏幕宽度(PC平台的游戏窗口)
    /// </summary>
    private float screenWidth;

    void OnEnable()
    {
        Instance = this;
        // The matching RemoveListener in OnDisable ties the SKILL_RELEASE_END subscription to the
        // period the component is enabled.
        Singleton<XJEventManager>.Instance.AddListener(XJEventType.SKILL_RELEASE_END, OnSKillReleaseEnd);
    }


    void OnDisable()
    {
        Instance = null;
        Singleton<XJEventManager>.Instance.RemoveListener(XJEventType.SKILL_RELEASE_END, OnSKillReleaseEnd);
    }

    /// <summary>
    /// Reopens aiming. TouchMove only builds a new preview while isSkillRelease is true, and
    /// TouchUp sets it false right after posting SKILL_RELEASE.
    /// </summary>
    void OnSKillReleaseEnd(object sender, System.EventArgs e)
    {
        isSkillRelease = true;
    }

    // Use this for initialization
    void Start()
    {
        // orthographicSize is half the view height, so the visible width in world units is 2 ×
        // size × aspect. Example: size 5 at aspect 16/9 gives about 17.78 units. The pan
        // conversion in TouchMove uses this value.
        worldWidthOfScreen = 2 * Camera.main.aspect * Camera.main.orthographicSize;
        screenWidth = Screen.width;

        lastTime = Time.time;

        // Panning moves targetObj rather than the camera; the camera reaches the new spot by
        // following it.
        mainCamera.transform.GetComponent<CameraMove>().SetCameraMode(CameraMode.FollowTarget_Point, targetObj);
    }


    /// <summary>
    /// 触摸屏幕
    /// </summary>
    void TouchDown(Vector3 touchPosition, int fingerId)
    {

        // Hit-tests every 2D collider at the touch's world point and stops at the first one that
        // has a CombatSkillItem. If none has one, info ends as null and canClick stays false.
        bool canClick = false;
        CombatSkillItem info = null;
        Collider2D[] colliders = new Collider2D[0];
        colliders = Physics2D.OverlapPointAll(Camera.main.ScreenToWorldPoint(touchPosition));
        for (int i = 0; i < colliders.Length; i++)
        {
            info = colliders[i].GetComponent<CombatSkillItem>();

            if (info != null)
            {
                canClick = true;
                break;
            }
        }

        //没有手指头在技能上
        if (skillFingerId < 0)
        {
            // skillInfo is cleared only when no finger is aiming, so a second finger landing
            // mid-drag does not drop the skill being aimed.
            skillInfo = null;
        }

        //判断当前的触摸位置有没有技能
        if (canClick)
        {
            //没有手指头在技能上
            if (skillFingerId < 0)
            {
                // Claims the aiming slot. Clearing allowPlay makes this drag wait for its own
                // WaitForPreviewRefresh before the periodic rebuild starts.
                skillFingerId = fingerId;
                allowPlay = false;
                skillInfo = info;
            }
        }
        else
        {
            //有手指头点按屏幕
            if (touchFingerId < 0)
            {
                // A touch off any skill becomes the panning finger only if no finger pans yet. A
                // further finger, or a skill touch while another finger aims, is ignored until a
                // slot frees.
                touchFingerId = fingerId;
            }
        }
    }

    /// <summary>
    /// 离开屏幕
    /// </summary>
    void TouchUp(int fingerId)
    {
        // A finger holds at most one slot, since TouchDown assigns either the aiming slot or the
        // panning slot, never both.
        if (skillFingerId == fingerId)
        {
            skillFingerId = -1;

            // A preview exists only if the drag moved with enough energy. A tap on a skill with no
            // move just frees the slot and posts nothing.
            if (moveObject != null && skillInfo != null)
            {
                // The forbidden-area test is repeated at lift, so a release over a MagicArea
                // collider posts only SKILL_END.
                if (this.CanReleaseSkill())
                {
                    // 技能释放
                    string skillId = skillInfo.GetSkillId();
                    // targetPosition is whatever the last TouchMove or Generate method stored, so
                    // the released point matches the last preview placement.
                    Singleton<XJEventManager>.Instance.PostNotification(XJEventType.SKILL_RELEASE, this, new MagicSkillEventArgs(skillId, targetPosition));
                    Singleton<XJEventManager>.Instance.PostNotification(XJEventType.SKILL_END, this, EventArgs.Empty);

                    // Blocks new previews until OnSKillReleaseEnd sets the flag back.
                    isSkillRelease = false;
                }
                else
                {
                    Singleton<XJEventManager>.Instance.PostNotification(XJEventType.SKILL_END, this, EventArgs.Empty);
                }
                allowPlay = false;
                // A wait started by this drag must not let the next drag's preview refresh early.
                StopAllCoroutines();
                // Both objects are destroyed and their fields nulled, so the next drag builds a
                // new preview, and a new collider, since the Generate methods only create one when
                // colliderObj is null.
                GameObject.DestroyImmediate(moveObject, true);
                moveObject = null;

                GameObject.DestroyImmediate(colliderObj, true);
                colliderObj = null;
            }
        }
        else if (touchFingerId == fingerId)
        {
            // Frees the panning slot so the next non-skill touch can pan.
            touchFingerId = -1;
        }
    }

    /// <summary>
    /// 手指移动
    /// </summary>
    void TouchMove(Vector3 touchPosition, float deltaPositionX, int fingerId)
    {
        // The aiming block and the panning block are separate checks, but a finger matches at most
        // one slot, so only one of them runs per touch.
        if (skillFingerId == fingerId)
        {
            // While the pointer is over a MagicArea collider, the preview is neither created nor
            // moved and stays where it was.
            if (CanReleaseSkill())
            {
                if (skillInfo != null)
                {
                    if (skillInfo.currentEnergyEnough)
                    {
                        // Rebuilds the preview once every duration seconds. Example: duration 2
                        // and lastTime 10.0; a move at 11.5 does nothing, and a move at 12.1
                        // rebuilds and sets lastTime to 12.1. The first move after allowPlay turns
                        // true rebuilds at once if the last rebuild is more than duration ago.
                        if (moveObject != null && allowPlay)
                        {
                            curTime = Time.time;
                            if (curTime - lastTime >= duration)
                            {
                                RefreshSkillPreview();
                                lastTime = curTime;
                            }
                        }

                        // The first preview of a drag is always placed on the ground, whatever the
                        // touch height. Its particle duration then starts the one-cycle wait
                        // before periodic rebuilds.
                        if (moveObject == null && isSkillRelease == true)
                        {
                            GenerateGroundSkillEffect();
                            duration = moveObject.GetComponent<ParticleSystem>().main.duration;
                            StartCoroutine(WaitForPreviewRefresh(duration));
                        }

                        // Repositions the preview on every move, including the move that just
                        // created it.
                        if (moveObject != null)
                        {
                            Vector2 skillOffset = skillInfo.GetSkillOffset();
                            // Three candidate screen points, all 10 units in front of the camera.
                            // The sliding ground point follows the finger's x at height/3.5. The
                            // fixed ground point sits at a quarter of the width and a third of the
                            // height. The sky point sits at a quarter of the width and 0.8 of the
                            // height. Example at 1920×1080: ground y ≈ 308.6; fixed ground (480,
                            // 360); sky (480, 864).
                            Vector3 targetGroundSlideablePosition = mainCamera.ScreenToWorldPoint(new Vector3(touchPosition.x, Screen.height / 3.5f, 10));
                            Vector3 targetGroundNoSlideablePosition = mainCamera.ScreenToWorldPoint(new Vector3(Screen.width / 4, Screen.height / 3f, 10));
                            Vector3 targetSkyPosition = mainCamera.ScreenToWorldPoint(new Vector3(Screen.width / 4, Screen.height * 0.8f, 10));
                            // skillOffset shifts only the particle position. The collider
                            // positions below use the unshifted screen points, while
                            // BoxCollider2D.offset, set at creation, shifts the box locally.
                            targetGroundSlideablePosition = new Vector3(targetGroundSlideablePosition.x + skillOffset.x, targetGroundSlideablePosition.y + skillOffset.y, targetGroundSlideablePosition.z);
                            targetGroundNoSlideablePosition = new Vector3(targetGroundNoSlideablePosition.x + skillOffset.x, targetGroundNoSlideablePosition.y + skillOffset.y, targetGroundSlideablePosition.z);
                            targetSkyPosition = new Vector3(targetSkyPosition.x + skillOffset.x, targetSkyPosition.y + skillOffset.y, targetGroundSlideablePosition.z);
                            switch (skillInfo.GetSkillAttackType())
                            {
                                case ZendaRa.StrategyGameKit.AttackType.GroundSlideable:
                                    // Here targetPosition includes skillOffset, so SKILL_RELEASE
                                    // receives the point where the preview sits.
                                    targetPosition = targetGroundSlideablePosition;
                                    moveObject.transform.position = targetGroundSlideablePosition;
                                    colliderObj.transform.position = mainCamera.ScreenToWorldPoint(new Vector3(touchPosition.x, Screen.height / 3.5f, 10));
                                    break;
                                case ZendaRa.StrategyGameKit.AttackType.GroundNoSlideable:
                                    targetPosition = targetGroundNoSlideablePosition;
                                    moveObject.transform.position = targetGroundNoSlideablePosition;
                                    colliderObj.transform.position = mainCamera.ScreenToWorldPoint(new Vector3(Screen.width / 4, Screen.height / 3f, 10));
                                    break;
                                case ZendaRa.StrategyGameKit.AttackType.GroundAndSkyNoSlideable:
                                    // Above 60% of the screen height selects the sky point.
                                    // Example: on a 1080-pixel-high screen that means touch y >
                                    // 648.
                                    if (touchPosition.y > Screen.height * 0.6f)
                                    {
                                        targetPosition = targetSkyPosition;
                                        moveObject.transform.position = targetSkyPosition;
                                        colliderObj.transform.position = mainCamera.ScreenToWorldPoint(new Vector3(Screen.width / 4, Screen.height * 0.8f, 10));
                                    }
                                    else
                                    {
                                        targetPosition = targetGroundNoSlideablePosition;
                                        moveObject.transform.position = targetGroundNoSlideablePosition;
                                        colliderObj.transform.position = mainCamera.ScreenToWorldPoint(new Vector3(Screen.width / 4, Screen.height / 3f, 10));
                                    }
                                    break;
                            }
                        }
                    }
                }
            }
        }


        if (touchFingerId == fingerId)
        {
            float offset = 0f;

            // Converts the horizontal pixel delta to world units, doubled, and the next line
            // negates it so the target moves against the finger. Example: a delta of 50 px on a
            // 1920 px screen with a 17.78-unit view gives 2 × 50 × 17.78 / 1920 ≈ 0.93 units.
            offset = ((2 * deltaPositionX * worldWidthOfScreen) / screenWidth);

            targetObj.transform.position += new UnityEngine.Vector3(-1 * offset, 0.0f, 0.0f);

            targetObj.transform.position = new Vector3(Mathf.Clamp(targetObj.transform.position.x, worldLeftLimit - 1, worldRightLimit + 1), 0.0f, 0.0f);

            // Narrower devices (Utility.DeviceAspect < 1.5) keep a 1-unit margin past each limit;
            // wider ones clamp to the limits exactly. With the defaults that is [-1, 21] versus
            // [0, 20].
            if (Utility.DeviceAspect < 1.5f)
            {
                targetObj.transform.position = new Vector3(Mathf.Clamp(targetObj.transform.position.x, worldLeftLimit - 1, worldRightLimit + 1), 0.0f, 0.0f);
            }
            else
            {
                targetObj.transform.position = new Vector3(Mathf.Clamp(targetObj.transform.position.x, worldLeftLimit, worldRightLimit), 0.0f, 0.0f);
            }

        }
    }

    // Update is called once per frame
    void Update()
    {
        // Every active touch is handled each frame. Stationary touches reach no handler, so a
        // finger that holds still keeps its slot without moving anything.
        for (int i = 0; i < Input.touchCount; i++)
        {
            Touch touch = Input.GetTouch(i);
            switch (touch.phase)
            {
                case TouchPhase.Began:
                    TouchDown(touch.position, touch.fingerId);
                    break;

                case TouchPhase.Moved:
                    TouchMove(touch.position, touch.deltaPosition.x, touch.fingerId);
                    break;

                case TouchPhase.Canceled:
                case TouchPhase.Ended:
                    TouchUp(touch.fingerId);
                    break;
            }
        }
    }

    void OnApplicationFocus(bool focusStatus)
    {
        paused = focusStatus;

    }


    /// <summary>
    /// 判断技能是否可以释放:目前是禁区不可释放
    /// </summary>
    private bool CanReleaseSkill()
    {
        //得到所有的Collider2D数组
        Collider2D[] colliders = new Collider2D[0];

        // The point tested is Input.mousePosition, not the position of the aiming touch.
        colliders = Physics2D.OverlapPointAll(Camera.main.ScreenToWorldPoint(Input.mousePosition));

        // Only the first two entries of the returned array are inspected for the MagicArea tag.
        // With no collider at all, release is allowed.
        if (colliders.Length == 1)
        {
            if (colliders[0].tag == "MagicArea")
            {
                return false;
            }
            return true;
        }

        if (colliders.Length > 1)
        {
            if (colliders[0].tag == "MagicArea" || colliders[1].tag == "MagicArea")
            {
                return false;
            }
            return true;
        }

        return true;
    }

    /// <summary>
    /// 生成技能预览
    /// </summary>
    private void RefreshSkillPreview()
    {
        // Destroy takes effect at the end of the frame, and moveObject is reassigned to the new
        // preview. The existing colliderObj is kept, because the Generate methods skip creation
        // when it is set.
        Destroy(moveObject);
        if (Input.mousePosition.y > Screen.height * 0.6f)
        {
            GenerateSkySkillEffect();
        }
        else
        {
            GenerateGroundSkillEffect();
        }

    }
    /// <summary>
    /// Places a preview at the pointer's x on the ground line (height/3.5) and stores the point
    /// before skillOffset in targetPosition. Each skill id string maps to one ParticleType. An id
    /// with no case leaves moveObject as it was.
    /// </summary>
    private void GenerateGroundSkillEffect()
    {

        Vector2 skillOffset = skillInfo.GetSkillOffset();
        Vector2 colliderSize = skillInfo.GetSkillColliderSize();
        Vector2 colliderOffset = skillInfo.GetSkillColliderOffset();
        float colliderAngle = skillInfo.GetSkillColliderAngle();

        Vector3 targetPos = (mainCamera.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Screen.height / 3.5f, 10)));

        targetPosition = targetPos;

        targetPos = new Vector3(targetPos.x + skillOffset.x, targetPos.y + skillOffset.y, targetPos.z);

        switch (skillInfo.GetSkillId())
        {
            case "10000":
                moveObject = ParticleManager.Instance.PlayEffect(ParticleType.Magic_skill1, targetPos);
                break;
            case "10001":
                moveObject = ParticleManager.Instance.PlayEffect(ParticleType.Magic_skill2, targetPos);
                break;
            case "10002":
                moveObject = ParticleManager.Instance.PlayEffect(ParticleType.Magic_skill3, targetPos);
                break;
            case "10003":
                moveObject = ParticleManager.Instance.PlayEffect(ParticleType.Magic_skill4, targetPos);
                break;
            case "10004":
                moveObject = ParticleManager.Instance.PlayEffect(ParticleType.Magic_skill5, targetPos);
                break;
            case "10005":
                moveObject = ParticleManager.Instance.PlayEffect(ParticleType.Magic_skill6, targetPos);
                break;
            case "10006":
                moveObject = ParticleManager.Instance.PlayEffect(ParticleType.Magic_skill7, targetPos);
                break;
            case "10007":
                moveObject = ParticleManager.Instance.PlayEffect(ParticleType.Magic_skill8, targetPos);
                break;
            case "10008":
                moveObject = ParticleManager.Instance.PlayEffect(ParticleType.Magic_skill9, targetPos);
                break;
            case "10009":
                moveObject = ParticleManager.Instance.PlayEffect(ParticleType.Magic_skill10, targetPos);
                break;
            case "10010":
                moveObject = ParticleManager.Instance.PlayEffect(ParticleType.Magic_skill11, targetPos);
                break;
            case "10011":
                moveObject = ParticleManager.Instance.PlayEffect(ParticleType.Magic_skill12, targetPos);
                break;
            case "10012":
                moveObject = ParticleManager.Instance.PlayEffect(ParticleType.Magic_skill13, targetPos);
                break;
            case "10013":
                moveObject = ParticleManager.Instance.PlayEffect(ParticleType.Magic_skill14, targetPos);
                break;
            case "10014":
                moveObject = ParticleManager.Instance.PlayEffect(ParticleType.Magic_skill15, targetPos);
                break;
        }

        string colliderStr = "View/Common/skillcollider";

        // The collider is created once per drag, since TouchUp destroys it. Later rebuilds reuse
        // it, and TouchMove keeps it positioned.
        if (colliderObj == null)
        {
            //先创建一个碰撞盒子
            colliderObj = GameObject.Instantiate(Resources.Load(colliderStr) as GameObject);
            // colliderOffset is added here in screen pixels, and again below as the
            // BoxCollider2D's local offset in world units.
            colliderObj.transform.position = mainCamera.ScreenToWorldPoint(new Vector3(Input.mousePosition.x + colliderOffset.x, Screen.height / 3.5f + colliderOffset.y, 10));
            // 可以给个角度
            Quaternion mapToWorldRotation = new Quaternion();
            mapToWorldRotation = Quaternion.identity;
            // Rotates the box about the z axis by colliderAngle degrees, the only axis that
            // matters for a 2D collider.
            mapToWorldRotation.eulerAngles = new Vector3(0, 0, colliderAngle);
            colliderObj.transform.rotation = mapToWorldRotation;

            // Stores which team the box targets; see SkillController.
            colliderObj.GetComponent<SkillController>().Init(skillInfo.GetSkillAttackTeamType());

            colliderObj.GetComponent<BoxCollider2D>().size = colliderSize;
            colliderObj.GetComponent<BoxCollider2D>().offset = colliderOffset;

        }
    }
    /// <summary>
    /// Same steps as GenerateGroundSkillEffect, but on the sky line at 0.8 of the screen height.
    /// RefreshSkillPreview picks it when the pointer is above 60% of the height.
    /// </summary>
    private void GenerateSkySkillEffect()
    {
        Vector2 skillOffset = skillInfo.GetSkillOffset();
        Vector2 colliderSize = skillInfo.GetSkillColliderSize();
        Vector2 colliderOffset = skillInfo.GetSkillColliderOffset();
        float colliderAngle = skillInfo.GetSkillColliderAngle();

        Vector3 targetPos = (mainCamera.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Screen.height * 0.8f, 10)));

        targetPosition = targetPos;

        targetPos = new Vector3(targetPos.x + skillOffset.x, targetPos.y + skillOffset.y, targetPos.z);

        switch (skillInfo.GetSkillId())
        {
            case "10000":
                moveObject = ParticleManager.Instance.PlayEffect(ParticleType.Magic_skill1, targetPos);
                break;
            case "10001":
                moveObject = ParticleManager.Instance.PlayEffect(ParticleType.Magic_skill2, targetPos);
                break;
            case "10002":
                moveObject = ParticleManager.Instance.PlayEffect(ParticleType.Magic_skill3, targetPos);
                break;
            case "10003":
                moveObject = ParticleManager.Instance.PlayEffect(ParticleType.Magic_skill4, targetPos);
                break;
            case "10004":
                moveObject = ParticleManager.Instance.PlayEffect(ParticleType.Magic_skill5, targetPos);
                break;
            case "10005":
                moveObject = ParticleManager.Instance.PlayEffect(ParticleType.Magic_skill6, targetPos);
                break;
            case "10006":
                moveObject = ParticleManager.Instance.PlayEffect(ParticleType.Magic_skill7, targetPos);
                break;
            case "10007":
                moveObject = ParticleManager.Instance.PlayEffect(ParticleType.Magic_skill8, targetPos);
                break;
            case "10008":
                moveObject = ParticleManager.Instance.PlayEffect(ParticleType.Magic_skill9, targetPos);
                break;
            case "10009":
                moveObject = ParticleManager.Instance.PlayEffect(ParticleType.Magic_skill10, targetPos);
                break;
            case "10010":
                moveObject = ParticleManager.Instance.PlayEffect(ParticleType.Magic_skill11, targetPos);
                break;
            case "10011":
                moveObject = ParticleManager.Instance.PlayEffect(ParticleType.Magic_skill12, targetPos);
                break;
            case "10012":
                moveObject = ParticleManager.Instance.PlayEffect(ParticleType.Magic_skill13, targetPos);
                break;
            case "10013":
                moveObject = ParticleManager.Instance.PlayEffect(ParticleType.Magic_skill14, targetPos);
                break;
            case "10014":
                moveObject = ParticleManager.Instance.PlayEffect(ParticleType.Magic_skill15, targetPos);
                break;
        }

        string colliderStr = "View/Common/skillcollider";

        if (colliderObj == null)
        {
            //先创建一个碰撞盒子
            colliderObj = GameObject.Instantiate(Resources.Load(colliderStr) as GameObject);
            colliderObj.transform.position = mainCamera.ScreenToWorldPoint(new Vector3(Input.mousePosition.x + colliderOffset.x, Screen.height * 0.8f + colliderOffset.y, 10));

            // 可以给个角度
            Quaternion mapToWorldRotation = new Quaternion();
            mapToWorldRotation = Quaternion.identity;
            mapToWorldRotation.eulerAngles = new Vector3(0, 0, colliderAngle);
            colliderObj.transform.rotation = mapToWorldRotation;

            colliderObj.GetComponent<SkillController>().Init(skillInfo.GetSkillAttackTeamType());

            colliderObj.GetComponent<BoxCollider2D>().size = colliderSize;
            colliderObj.GetComponent<BoxCollider2D>().offset = colliderOffset;

        }
    }

    /// <summary>
    /// 等待特效播放一轮后允许刷新预览
    /// </summary>
    IEnumerator WaitForPreviewRefresh(float duration)
    {
        yield return Yielders.GetWaitForSeconds(duration);

        // Lets TouchMove begin the periodic rebuild of the preview.
        allowPlay = true;
    }
}
