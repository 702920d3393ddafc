/*
 * Drives one AI-controlled character: Sense decides whether it may act at all, and Decide calls
 * FindTarget and turns the fields it fills into a state plus movement input. FindTarget scans
 * circles around the character for enemies within reach of each of its up to two attacks and picks
 * the nearest for each. It hands the first attack that is ready to the Attacks_Mx100 component, in
 * a fixed priority order. Failing that, it looks for enemies in the wider warning radius, or falls
 * back to marching toward the other side. The methods pass results through shared fields that
 * FindTarget resets at its start. A target in attack 1 range whose cooldown is still running makes
 * the character stall, and Sense later releases that stall after a random delay.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using ZendaRa.StrategyGameKit;

public class AI_Mx107 : AI
{
    /// <summary>
    /// Attack from AttackList index 0, or null when attackId_1 is "-1" or the attack is passive;
    /// FindTarget skips this slot while it is null.
    /// </summary>
    private Attack attack1;
    private Attack attack2;

    /// <summary>
    /// Attack settings keyed by attack id, read in Init to learn the attack type of each slot.
    /// </summary>
    private Dictionary<string, AttackData> attackDataDictionary;

    /// <summary>
    /// The character's attack component cast to this type; FindTarget passes it the chosen target
    /// and the slot index, 0 or 1.
    /// </summary>
    private Attacks_Mx100 attacks_Mx100;

    private GameObject skeleton; //角色骨骼图片

    private Transform aimPoint;  //瞄准点
    public DebugLog debugLog;

    /// <summary>
    /// Bounds of the random delay in seconds handed to Invoke when a stall begins; StupidTimeMax is
    /// the upper bound.
    /// </summary>
    public float StupidTimeMin;   //随机愣住倒计时最小值
    public float StupidTimeMax;   

    /// <summary>
    /// False means FindTarget started a stall and Sense has not yet scheduled its release; true
    /// means there is nothing to schedule. It starts true, so no timer is queued before the first
    /// stall.
    /// </summary>
    private bool stupidWaitInvoked;

    public override CharacterPart DamagePart
    {
        get
        {
            return base.DamagePart;
        }
        set
        {
            base.DamagePart = value;
        }
    }

    public override Character CurrentTarget
    {
        get
        {
            return base.CurrentTarget;
        }
        set
        {
            base.CurrentTarget = value;
        }
    }

    /// <summary>
    /// True when the last FindTarget kept at least one target inside the warning radius.
    /// </summary>
    public bool IsWarning
    {
        get
        {
            return warning;
        }
    }

    public bool WarningRangeHasTarget
    {
        get
        {
            return warningRangeHasTarget;
        }
    }

    /// <summary>
    /// Ends any running stall and drops both attack references; in this class only Init sets them
    /// again, so Init must run again before either slot can be used.
    /// </summary>
    public override void Reset()
    {
        base.Reset();
        stupidWaitInvoked = true;
        justStopRun = false;
        attack1 = null;
        attack2 = null;
    }

    /// <summary>
    /// Must run before Decide, because FindTarget clears and fills the lists and hit buffers
    /// created here.
    /// </summary>
    public override void Init(Character character)
    {
        base.Init(character);

        myTargetList_attack1 = new List<Character>();
        myTargetList_attack2 = new List<Character>();
        myTargetList_warning = new List<Character>();

        // Each cast reports at most 100 hits; Physics2D NonAlloc casts drop any hits beyond the
        // buffer length.
        raycastHit2DArray_attack1 = new RaycastHit2D[100];
        raycastHit2DArray_attack2 = new RaycastHit2D[100];
        raycastHit2DArray_warning = new RaycastHit2D[100];

        attackDataDictionary = StrategyGameData.Instance.attackDataConfig.attackDataDictionary;

        skeleton = transform.Find("Skeleton").gameObject;

        aimPoint = this.transform.FindDeepChild("AimPoint");

        debugLog = this.GetComponentInChildren<DebugLog>(true);

        //判断自身攻击普攻还是技能
        if (!character.CharacterData.attackId_1.Equals("-1"))
        {
            // A PassiveAttack leaves the slot null, so FindTarget never picks it; an id missing
            // from the dictionary throws KeyNotFoundException.
            if (attackDataDictionary[character.CharacterData.attackId_1].attackType != AttackType.PassiveAttack)
            {
                // Slot 1 maps to AttackList index 0 and slot 2 to index 1, matching the index
                // FindTarget later passes to PrepareAttackData.
                attack1 = character.Attacks.AttackList[0];
            }
        }
        else
        {
            attack1 = null;
        }

        if (!character.CharacterData.attackId_2.Equals("-1"))
        {
            if (attackDataDictionary[character.CharacterData.attackId_2].attackType != AttackType.PassiveAttack)
            {
                attack2 = character.Attacks.AttackList[1];
            }
        }
        else
        {
            attack2 = null;
        }

        // Throws InvalidCastException if the character's Attacks component is of another type.
        attacks_Mx100 = (Attacks_Mx100)character.Attacks;

        // Target flags used only by the warning scan; the attack scans use each attack's own flags
        // instead.
        targetType = character.CharacterData.targetType;

        stupidWaitInvoked = true;
    }

    /// <summary>
    /// Called by name through Invoke from Sense after the random delay; it ends the stall so Sense
    /// can return true again.
    /// </summary>
    private void WaitStupidTimeOver()
    {
        justStopRun = false;
    }

    private CharacterState decideResult;

    //感知
    public override bool Sense()
    {
        // Schedules the release once per stall: FindTarget clears this flag when it starts a
        // stall, and setting it back here keeps later Sense calls from queuing more timers.
        // Example: with StupidTimeMin 0.5 and StupidTimeMax 1.5, the stall ends between 0.5 and
        // 1.5 seconds later.
        if (!stupidWaitInvoked)
        {
            stupidWaitInvoked = true;
            Invoke("WaitStupidTimeOver", UnityEngine.Random.Range(StupidTimeMin, StupidTimeMax));
        }

        // While stalled, the AI reports that there is nothing to act on.
        if (justStopRun)
        {
            return false;
        }

        // Only the GROUND and IDLE_FIGHT states allow a new decision; every other state returns
        // false.
        if (character.State == CharacterState.GROUND || character.State == CharacterState.IDLE_FIGHT)
        {
            return true;
        }
        return false;
    }

    //更新定时器
    public override bool UpdateTimer()
    {
        return base.UpdateTimer();
    }

    /// <summary>
    /// Nearest kept target of each scan, or null when that scan kept none; rebuilt on every
    /// FindTarget call.
    /// </summary>
    private Character minDistanceCharacter_attack1;
    private Character minDistanceCharacter_attack2;
    private Character minDistanceCharacter_warning;


    /// <summary>
    /// Distance to that nearest target; it starts at float.MaxValue so that any real distance
    /// replaces it.
    /// </summary>
    private float minDistance_attack1;
    private float minDistance_attack2;
    private float minDistance_warning;

    //是攻击目标还是预警目标在我的左侧还是右侧，-1左侧，0没有，1右侧
    private int minDistanceCharacterIsInMyLeftOrRight;


    private float distanceCache;

    private Character hitCharacter;
    /// <summary>
    /// Copied from CharacterData in Init.
    /// </summary>
    private AttackTargetType targetType;
    //决策
    public override CharacterState Decide()
    {
        //先找出所有符合攻击条件和警戒条件的目标
        FindTarget();

        // A stall with a target in attack 1 range: stand in IDLE_FIGHT and face the recorded side.
        // The stall branch of FindTarget does not set that side, so it keeps the value from an
        // earlier call.
        if (hasFindOpponentButCDisNotOver)
        {
            decideResult = CharacterState.IDLE_FIGHT;

            if (minDistanceCharacterIsInMyLeftOrRight == -1)
            {
                character.SwitchDirection(-1);
            }
            else if (minDistanceCharacterIsInMyLeftOrRight == 1)
            {
                character.SwitchDirection(1);
            }
        }
        else
        {
            // Every other outcome moves the unit: GROUND with the axis held. After FindTarget
            // prepares an attack, warning is false, so the axis is a plain left or right toward
            // that target.
            decideResult = CharacterState.GROUND;
            character.Input.AxisState = ButtonState.DOWN_OR_HELD;

            if (minDistanceCharacterIsInMyLeftOrRight == -1)
            {
                if (warning)
                {
                    // With a warning target, the axis points straight at it and is normalized, so
                    // it can have a vertical part. Example: a target offset of (3, 4) gives an
                    // axis of (0.6, 0.8).
                    character.Input.Axis = (minDistanceCharacter_warning.transform.position - character.transform.position).ToVector2().normalized;
                }
                else
                {
                    character.Input.Axis = Vector2.left;
                }

                character.SwitchDirection(-1);
            }
            else if (minDistanceCharacterIsInMyLeftOrRight == 1)
            {
                if (warning)
                {
                    character.Input.Axis = (minDistanceCharacter_warning.transform.position - character.transform.position).ToVector2().normalized;
                }
                else
                {
                    character.Input.Axis = Vector2.right;
                }

                character.SwitchDirection(1);
            }
            else
            {
                // Side 0 is set when the warning scan hits colliders but keeps none. The unit then
                // walks along x toward the opposing base: Opponent units toward PlayerBase and
                // Player units toward EnemyBase, going left when to its right and right otherwise.
                if (character.TeamType == TeamType.Opponent)
                {
                    if (this.transform.position.x > FightSceneManager.Instance.PlayerBase.transform.position.x)
                    {
                        if (warning)
                        {
                            character.Input.Axis = (minDistanceCharacter_warning.transform.position - character.transform.position).ToVector2().normalized;
                        }
                        else
                        {
                            character.Input.Axis = Vector2.left;
                        }

                        character.SwitchDirection(-1);
                    }
                    else
                    {
                        if (warning)
                        {
                            character.Input.Axis = (minDistanceCharacter_warning.transform.position - character.transform.position).ToVector2().normalized;
                        }
                        else
                        {
                            character.Input.Axis = Vector2.right;
                        }

                        character.SwitchDirection(1);
                    }
                }
                else
                {
                    if (this.transform.position.x > FightSceneManager.Instance.EnemyBase.transform.position.x)
                    {
                        if (warning)
                        {
                            character.Input.Axis = (minDistanceCharacter_warning.transform.position - character.transform.position).ToVector2().normalized;
                        }
                        else
                        {
                            character.Input.Axis = Vector2.left;
                        }

                        character.SwitchDirection(-1);
                    }
                    else
                    {
                        if (warning)
                        {
                            character.Input.Axis = (minDistanceCharacter_warning.transform.position - character.transform.position).ToVector2().normalized;
                        }
                        else
                        {
                            character.Input.Axis = Vector2.right;
                        }

                        character.SwitchDirection(1);
                    }
                }
            }
        }

        return decideResult;
    }

    //受伤
    public override void Damaged(DamageInfo info)
    {
        base.Damaged(info);
    }

    //击杀
    public override void Killed(DamageInfo info)
    {
        base.Killed(info);
    }

    //胜利
    public override void OnGameWin(object sender, EventArgs e)
    {
        base.OnGameWin(sender, e);
    }

    //失败
    public override void OnGameFail(object sender, EventArgs e)
    {
        base.OnGameFail(sender, e);
    }

    /// <summary>
    /// Set by FindTarget when a stall starts and cleared by WaitStupidTimeOver or Reset; while it
    /// is true, Sense returns false.
    /// </summary>
    private bool justStopRun = false;

    /// <summary>
    /// True when the last FindTarget handed a target to PrepareAttackData; reset to false at the
    /// start of each FindTarget.
    /// </summary>
    public bool PrepareAttack;

    //技能1、技能2攻击范围及警戒范围内的目标
    private List<Character> myTargetList_attack1;
    private List<Character> myTargetList_attack2;
    private List<Character> myTargetList_warning;
    /// <summary>
    /// Hit buffers reused across calls, so the casts allocate nothing per frame.
    /// </summary>
    private RaycastHit2D[] raycastHit2DArray_attack1;
    private RaycastHit2D[] raycastHit2DArray_attack2;
    private RaycastHit2D[] raycastHit2DArray_warning;
    /// <summary>
    /// Refreshed from CharacterLoader at the start of each FindTarget.
    /// </summary>
    protected List<Character> opponentTeamList;
    protected List<Character> playerTeamList;
    private int layerMask;

    /// <summary>
    /// Hit counts of the most recent casts; each stays 0 when its cast is skipped.
    /// </summary>
    private int hitCount_warning;
    private int hitCount_attack1;
    private int hitCount_attack2;
    /// <summary>
    /// True when the warning scan kept at least one target; Decide then steers toward the nearest
    /// one.
    /// </summary>
    private bool warning;
    private bool warningRangeHasTarget;
    /// <summary>
    /// Set only by the stall branch of FindTarget; Decide turns it into IDLE_FIGHT.
    /// </summary>
    private bool hasFindOpponentButCDisNotOver;

    /// <summary>
    /// Recomputes every target field from scratch. The early returns below rely on these resets,
    /// since they leave all later fields at the defaults set here.
    /// </summary>
    private void FindTarget()
    {
        minDistanceCharacter_attack1 = null;
        minDistanceCharacter_attack2 = null;
        minDistanceCharacter_warning = null;

        minDistance_attack1 = float.MaxValue;
        minDistance_attack2 = float.MaxValue;
        minDistance_warning = float.MaxValue;

        hitCharacter = null;

        hitCount_warning = 0;
        hitCount_attack1 = 0;
        hitCount_attack2 = 0;

        warning = false;
        hasFindOpponentButCDisNotOver = false;

        PrepareAttack = false;

        myTargetList_attack1.Clear();
        myTargetList_attack2.Clear();
        myTargetList_warning.Clear();

        opponentTeamList = CharacterLoader.Instance.OpponentTeamList;
        playerTeamList = CharacterLoader.Instance.PlayerTeamList;


        // A circle cast with a zero direction and a distance of 0 acts as an overlap test of
        // radius attackDistance_1 around the transform, using the default layer mask.
        if (!character.CharacterData.attackId_1.Equals("-1") && attack1 != null)
        {
            //射线检测攻击技能1的目标
            hitCount_attack1 = Physics2D.CircleCastNonAlloc(new Vector2(this.transform.position.x, this.transform.position.y), character.CharacterData.attackDistance_1, Vector2.zero, raycastHit2DArray_attack1, 0);
            if (hitCount_attack1 > 0)
            {
                for (int i = 0; i < hitCount_attack1; i++)
                {
                    // Hits that carry no character are skipped.
                    hitCharacter = raycastHit2DArray_attack1[i].GetCharacter();

                    if (hitCharacter == null)
                    {
                        continue;
                    }

                    // Same-team hits, including the unit's own collider, are skipped.
                    if (hitCharacter.TeamType == this.character.TeamType)
                    {
                        continue;
                    }

                    // Filter by the attack's target flags. ToGround accepts Ground and Base, then
                    // skips the other tests so a Base is added only once; ToSky accepts Sky;
                    // ToBuilding accepts Building and Base. Example: with flags ToSky and
                    // ToBuilding, a Base hit is added through the ToBuilding test.
                    if ((attack1.attackData.targetType & AttackTargetType.ToGround) != 0)
                    {
                        if (hitCharacter.CharacterData.selfType == CharacterType.Ground || hitCharacter.CharacterData.selfType == CharacterType.Base)
                        {
                            myTargetList_attack1.Add(hitCharacter);
                            continue;
                        }
                    }

                    if ((attack1.attackData.targetType & AttackTargetType.ToSky) != 0 && hitCharacter.CharacterData.selfType == CharacterType.Sky)
                    {
                        myTargetList_attack1.Add(hitCharacter);
                    }
                    else if ((attack1.attackData.targetType & AttackTargetType.ToBuilding) != 0)
                    {
                        if (hitCharacter.CharacterData.selfType == CharacterType.Building || hitCharacter.CharacterData.selfType == CharacterType.Base)
                        {
                            myTargetList_attack1.Add(hitCharacter);
                        }
                    }
                }
            }
        }
        

        //射线检测攻击技能2的目标
        if (!character.CharacterData.attackId_2.Equals("-1") && attack2 != null)
        {
            // Same scan and filter as for attack 1, using attackDistance_2 and attack 2's flags.
            hitCount_attack2 = Physics2D.CircleCastNonAlloc(new Vector2(this.transform.position.x, this.transform.position.y), character.CharacterData.attackDistance_2, Vector2.zero, raycastHit2DArray_attack2, 0);
            if (hitCount_attack2 > 0)
            {
                for (int i = 0; i < hitCount_attack2; i++)
                {
                    hitCharacter = raycastHit2DArray_attack2[i].GetCharacter();

                    if (hitCharacter == null)
                    {
                        continue;
                    }

                    if (hitCharacter.TeamType == this.character.TeamType)
                    {
                        continue;
                    }

                    if ((attack2.attackData.targetType & AttackTargetType.ToGround) != 0)
                    {
                        if (hitCharacter.CharacterData.selfType == CharacterType.Ground || hitCharacter.CharacterData.selfType == CharacterType.Base)
                        {
                            myTargetList_attack2.Add(hitCharacter);
                            continue;
                        }
                    }

                    if ((attack2.attackData.targetType & AttackTargetType.ToSky) != 0 && hitCharacter.CharacterData.selfType == CharacterType.Sky)
                    {
                        myTargetList_attack2.Add(hitCharacter);
                    }
                    else if ((attack2.attackData.targetType & AttackTargetType.ToBuilding) != 0)
                    {
                        if (hitCharacter.CharacterData.selfType == CharacterType.Building || hitCharacter.CharacterData.selfType == CharacterType.Base)
                        {
                            myTargetList_attack2.Add(hitCharacter);
                        }
                    }
                }
            }
        }
        

        //先找出最近的技能1目标
        if (myTargetList_attack1.Count > 0)
        {
            minDistanceCharacter_attack1 = myTargetList_attack1[0];
            // Distance runs from this unit's FrontPoint to the nearer of the target's FrontPoint
            // and BackPoint. Example: own FrontPoint (0,0), target FrontPoint (3,4) and BackPoint
            // (6,8) give min(5, 10) = 5.
            minDistance_attack1 = Mathf.Min((character.FrontPoint - myTargetList_attack1[0].FrontPoint).magnitude, (character.FrontPoint - myTargetList_attack1[0].BackPoint).magnitude);
        }
        for (int i = 0; i < myTargetList_attack1.Count; i++)
        {
            distanceCache = Mathf.Min((character.FrontPoint - myTargetList_attack1[i].FrontPoint).magnitude, (character.FrontPoint - myTargetList_attack1[i].BackPoint).magnitude);
            // The strict less-than keeps the earliest of several equally near targets.
            if (distanceCache < minDistance_attack1)
            {
                //最小距离目标维护
                minDistanceCharacter_attack1 = myTargetList_attack1[i];
                minDistance_attack1 = distanceCache;
            }
        }

        //先找出最近的技能2目标
        if (myTargetList_attack2.Count > 0)
        {
            minDistanceCharacter_attack2 = myTargetList_attack2[0];
            minDistance_attack2 = Mathf.Min((character.FrontPoint - myTargetList_attack2[0].FrontPoint).magnitude, (character.FrontPoint - myTargetList_attack2[0].BackPoint).magnitude);
        }
        for (int i = 0; i < myTargetList_attack2.Count; i++)
        {
            distanceCache = Mathf.Min((character.FrontPoint - myTargetList_attack2[i].FrontPoint).magnitude, (character.FrontPoint - myTargetList_attack2[i].BackPoint).magnitude);
            if (distanceCache < minDistance_attack2)
            {
                //最小距离目标维护
                minDistanceCharacter_attack2 = myTargetList_attack2[i];
                minDistance_attack2 = distanceCache;
            }
        }

        // Priority order is: skill in slot 1, skill in slot 2, any ready attack in slot 1, then
        // any ready attack in slot 2. The first match prepares its attack and returns, so the
        // warning scan is skipped. A CurrentCD of zero or below counts as ready.
        if (attack1 != null && attack1.attackData.attackType == AttackType.Skill && minDistanceCharacter_attack1 != null && attack1.CurrentCD <= 0)
        {
            //具有技能1，且技能1射线检测里有目标，同时技能1冷却完毕
            //先准备攻击技能1
            attacks_Mx100.PrepareAttackData(minDistanceCharacter_attack1, 0);
            PrepareAttack = true;
            // Records the target's side for Decide and turns the character toward it.
            SwitchDirection(minDistanceCharacter_attack1);
            RefreshDebugLog();
            return;
        }


        if (attack2 != null && attack2.attackData.attackType == AttackType.Skill && minDistanceCharacter_attack2 != null && attack2.CurrentCD <= 0)
        {
            //具有技能2，且技能2射线检测里有目标，同时技能2冷却完毕
            //先准备攻击技能2
            attacks_Mx100.PrepareAttackData(minDistanceCharacter_attack2, 1);
            PrepareAttack = true;
            SwitchDirection(minDistanceCharacter_attack2);
            RefreshDebugLog();
            return;
        }


        // A ready slot-1 attack reaching this test can only be a non-skill one, since a ready
        // skill returned above.
        if (attack1 != null && minDistanceCharacter_attack1 != null && attack1.CurrentCD <= 0)
        {
            //具有普通攻击1，且普通攻击1射线检测里有目标，同时普通攻击1冷却完毕
            //先准备攻击普通攻击1
            attacks_Mx100.PrepareAttackData(minDistanceCharacter_attack1, 0);
            PrepareAttack = true;
            SwitchDirection(minDistanceCharacter_attack1);
            RefreshDebugLog();
            return;
        }


        // Reached only when slot 1 had no ready target; a ready slot-2 attack here is likewise a
        // non-skill one.
        if (attack2 != null && minDistanceCharacter_attack2 != null && attack2.CurrentCD <= 0)
        {
            //具有普通攻击2，且普通攻击2射线检测里有目标，同时普通攻击2冷却完毕
            //先准备攻击普通攻击2
            attacks_Mx100.PrepareAttackData(minDistanceCharacter_attack2, 1);
            PrepareAttack = true;
            SwitchDirection(minDistanceCharacter_attack2);
            RefreshDebugLog();
            return;
        }


        //看看有没有哪些技能是攻击范围内有目标但冷却没完成的，只看技能1
        if (minDistanceCharacter_attack1 != null)
        {
            //具有攻击技能1，且攻击技能1射线检测里有目标，但同时攻击技能1冷却未完毕
            
            //愣住
            hasFindOpponentButCDisNotOver = true;
            //待命，就站着不动
            justStopRun = true;
            // Tells the next Sense call to schedule WaitStupidTimeOver. A slot-2 target still on
            // cooldown does not start a stall.
            stupidWaitInvoked = false;


            // Returns before the warning scan, so warning stays false and the side field keeps its
            // earlier value.
            return;
        }


        //以上都不满足，看看有没有进入警戒的单位，警戒范围
        hitCount_warning = Physics2D.CircleCastNonAlloc(new Vector2(this.transform.position.x, this.transform.position.y), character.CharacterData.warningDistance, Vector2.zero, raycastHit2DArray_warning, 0);
        // The warning radius comes from warningDistance, and the filter uses targetType rather
        // than an attack's flags.
        if (hitCount_warning > 0)
        {
            for (int i = 0; i < hitCount_warning; i++)
            {
                hitCharacter = raycastHit2DArray_warning[i].GetCharacter();

                if (hitCharacter == null)
                {
                    continue;
                }

                // The unit's own collider is skipped here, as well as by the team test below.
                if (hitCharacter == this.character)
                {
                    continue;
                }

                if (hitCharacter.TeamType == this.character.TeamType)
                {
                    continue;
                }

                if ((targetType & AttackTargetType.ToGround) != 0)
                {
                    if (hitCharacter.CharacterData.selfType == CharacterType.Ground || hitCharacter.CharacterData.selfType == CharacterType.Base)
                    {
                        myTargetList_warning.Add(raycastHit2DArray_warning[i].GetCharacter());
                        continue;
                    }
                }

                if ((targetType & AttackTargetType.ToSky) != 0 && hitCharacter.CharacterData.selfType == CharacterType.Sky)
                {
                    myTargetList_warning.Add(raycastHit2DArray_warning[i].GetCharacter());
                }
                else if ((targetType & AttackTargetType.ToBuilding) != 0)
                {
                    if (hitCharacter.CharacterData.selfType == CharacterType.Building || hitCharacter.CharacterData.selfType == CharacterType.Base)
                    {
                        myTargetList_warning.Add(raycastHit2DArray_warning[i].GetCharacter());
                    }
                }
            }

            if (myTargetList_warning.Count > 0)
            {
                // warning is raised whenever the list is not empty, before the nearest target is
                // picked.
                warning = true;
            }


            if (myTargetList_warning.Count > 0)
            {
                //先找出最近的预警目标
                minDistanceCharacter_warning = myTargetList_warning[0];
                minDistance_warning = Mathf.Min((character.FrontPoint - myTargetList_warning[0].FrontPoint).magnitude, (character.FrontPoint - myTargetList_warning[0].BackPoint).magnitude);
            }
            else
            {
                // Hits were found but none were kept: side 0 makes Decide head toward the opposing
                // base.
                minDistanceCharacterIsInMyLeftOrRight = 0;
                return;
            }

            for (int i = 0; i < myTargetList_warning.Count; i++)
            {
                distanceCache = Mathf.Min((character.FrontPoint - myTargetList_warning[i].FrontPoint).magnitude, (character.FrontPoint - myTargetList_warning[i].BackPoint).magnitude);
                if (distanceCache < minDistance_warning)
                {
                    //最小距离目标维护
                    minDistanceCharacter_warning = myTargetList_warning[i];
                    minDistance_warning = distanceCache;
                }
            }

            // The side is judged from transform x, not from the Front and Back points used for
            // distance; an equal x counts as left.
            if (minDistanceCharacter_warning.transform.position.x > this.transform.position.x)
            {
                //预警目标在我右侧
                minDistanceCharacterIsInMyLeftOrRight = 1;
            }
            else
            {
                //预警目标在我左侧
                minDistanceCharacterIsInMyLeftOrRight = -1;
            }
        }
        else//既没有预警目标，又没有攻击目标，向前走
        {
            //玩家向右走，敌人向左走
            if (character.TeamType == TeamType.Player)
            {
                // No colliders at all within the warning radius: Player units march right and
                // Opponent units march left; a unit of any other team keeps its previous side.
                minDistanceCharacterIsInMyLeftOrRight = 1;
            }
            if (character.TeamType ==TeamType.Opponent)
            {
                minDistanceCharacterIsInMyLeftOrRight = -1;
            }
        }
    }

    //自动转向
    private void SwitchDirection(Character target)
    {
        // An equal x counts as left. The side is also stored, so Decide steers the axis the same
        // way the character faces.
        if (target.transform.position.x > this.character.transform.position.x)
        {
            //目标在我右侧
            minDistanceCharacterIsInMyLeftOrRight = 1;
            character.SwitchDirection(1);
        }
        else
        {
            //目标在我左侧
            minDistanceCharacterIsInMyLeftOrRight = -1;
            character.SwitchDirection(-1);
        }
    }

    private void RefreshDebugLog()
    {
        // Called only on the attack paths, before the warning scan runs, so warningNum always
        // reads the cleared list's count of 0.
        debugLog.warningNum = myTargetList_warning.Count;
        debugLog.attack1Num = myTargetList_attack1.Count;
        debugLog.attack2Num = myTargetList_attack2.Count;
    }
}
