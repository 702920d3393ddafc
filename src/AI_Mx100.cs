/*
 * Runs one unit's combat AI: Sense decides whether the unit may act this step, and Decide sets its
 * movement input, facing and returned state. Decide first calls FindTarget, which scans a circle
 * around the unit for each usable attack, keeps enemies of allowed types, picks the nearest one,
 * and prepares the highest-priority attack that is off cooldown. If no attack is ready but an
 * enemy is within reach, FindTarget asks for a pause: justStopRun makes Sense return false until a
 * delayed Invoke of random length clears it. Otherwise a wider warning scan steers the unit toward
 * the nearest enemy, or toward a side chosen from its team and the bases' positions. FindTarget
 * resets all per-pass fields at its start, and Decide reads them right after.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using ZendaRa.StrategyGameKit;
using DG.Tweening;

public class AI_Mx100 : AI
{
    /// <summary>
    /// Slots for the character's first and second AttackList entries. Each is set only when its
    /// configured attack id is not "-1" and the attack is not passive; otherwise it stays null.
    /// </summary>
    private Attack attack1;
    private Attack attack2;

    /// <summary>
    /// Attack configuration keyed by attack id. Init reads it to check whether an attack slot is
    /// passive.
    /// </summary>
    private Dictionary<string, AttackData> attackDataDictionary;

    private Attacks_Mx100 attacks_Mx100;

    /// <summary>
    /// 骨骼节点
    /// </summary>
    private GameObject skeleton;
    /// <summary>
    /// 攻击瞄准点
    /// </summary>
    private Transform aimPoint;
    /// <summary>
    /// 调试日志
    /// </summary>
    public DebugLog debugLog;

    [Header("Sense -> Decide触发延时_最小值")]
    public float StupidTimeMin;
    [Header("Sense -> Decide触发延时_最大值")]
    public float StupidTimeMax;

    /// <summary>
    /// False means a pause was requested but its release is not yet scheduled. Sense schedules the
    /// release and sets this back to true, so only one Invoke is queued per pause.
    /// </summary>
    private bool stupidWaitInvoked;

    private CharacterState decideResult;

    private Character minDistanceCharacter_attack1;
    private Character minDistanceCharacter_attack2;
    private Character minDistanceCharacter_warning;

    private float minDistance_attack1;
    private float minDistance_attack2;
    private float minDistance_warning;

    /// <summary>
    /// Side of the chosen target: -1 is left, 1 is right, and 0 means no side is known. Decide uses
    /// it for both the axis input and facing.
    /// </summary>
    private int minDistanceCharacterIsInMyLeftOrRight;

    private float distanceCache;

    private Character hitCharacter;

    private AttackTargetType targetType;

    protected List<Character> opponentTeamList;
    protected List<Character> playerTeamList;

    private int layerMask;

    private int hitCount_warning;
    private int hitCount_attack1;
    private int hitCount_attack2;

    private bool warning;
    private bool warningRangeHasTarget;
    /// <summary>
    /// Set when an enemy is within attack reach but no attack can fire. It makes Decide hold
    /// position in IDLE_FIGHT instead of walking.
    /// </summary>
    private bool hasFindOpponentButCDisNotOver;

    /// <summary>
    /// True only when this FindTarget pass passed a target to PrepareAttackData.
    /// </summary>
    public bool PrepareAttack;

    private List<Character> myTargetList_attack1;
    private List<Character> myTargetList_attack2;
    private List<Character> myTargetList_warning;

    /// <summary>
    /// Reused hit buffers for CircleCastNonAlloc. Each holds 100 entries, so any hits beyond 100 in
    /// one cast are dropped.
    /// </summary>
    private RaycastHit2D[] raycastHit2DArray_attack1;
    private RaycastHit2D[] raycastHit2DArray_attack2;
    private RaycastHit2D[] raycastHit2DArray_warning;

    /// <summary>
    /// While true, Sense returns false and the unit takes no new decision. FindTarget sets it, and
    /// the delayed WaitStupidTimeOver clears it.
    /// </summary>
    private bool justStopRun;

    public override CharacterPart DamagePart
    {
        get { return base.DamagePart; }
        set { base.DamagePart = value; }
    }

    /// <summary>
    /// 当前轮询到的目标
    /// </summary>
    public override Character CurrentTarget
    {
        get { return base.CurrentTarget; }
        set { base.CurrentTarget = value; }
    }

    /// <summary>
    /// 地面射线检测到敌人
    /// </summary>
    public bool IsWarning {
        get { return warning; }
    }

    /// <summary>
    /// 预警范围里是否有敌人
    /// </summary>
    public bool WarningRangeHasTarget
    {
        get { return warningRangeHasTarget; }
    }

    /// <summary>
    /// Returns the AI to its start state without a pending pause. The target lists are cleared here
    /// rather than created, so Init must have run first.
    /// </summary>
    public override void Reset()
    {
        base.Reset();
        stupidWaitInvoked = true;
        justStopRun = false;
        attack1 = null;
        attack2 = null;

        minDistanceCharacterIsInMyLeftOrRight = 0;

        myTargetList_attack1.Clear();
        myTargetList_attack2.Clear();
        myTargetList_warning.Clear();
    }

    /// <summary>
    /// Creates the lists and hit buffers once, caches the config and child objects, and fills the
    /// two attack slots from the character's data.
    /// </summary>
    public override void Init(Character character)
    {
        base.Init(character);

        myTargetList_attack1 = new List<Character>();
        myTargetList_attack2 = new List<Character>();
        myTargetList_warning = new List<Character>();

        raycastHit2DArray_attack1 = new RaycastHit2D[100];
        raycastHit2DArray_attack2 = new RaycastHit2D[100];
        raycastHit2DArray_warning = new RaycastHit2D[100];

        attackDataDictionary = StrategyGameData.Instance.attackDataConfig.attackDataDictionary;

        skeleton = transform.Find("Skeleton").gameObject;
        aimPoint = transform.FindDeepChild("AimPoint");
        // Passing true lets the search find a DebugLog on an inactive child as well.
        debugLog = GetComponentInChildren<DebugLog>(true);


        // The id "-1" marks an empty slot. A passive attack leaves the slot unassigned, so
        // FindTarget never casts for it. The slot index matches the AttackList index.
        if (!character.CharacterData.attackId_1.Equals("-1"))
        {
            if (attackDataDictionary[character.CharacterData.attackId_1].attackType != AttackType.PassiveAttack)
            {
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

        // The cast throws if the character's Attacks component is not an Attacks_Mx100.
        attacks_Mx100 = (Attacks_Mx100)character.Attacks;
        targetType = character.CharacterData.targetType;

        // Starting at true stops Sense from scheduling a release before FindTarget has asked for a
        // pause.
        stupidWaitInvoked = true;
    }

    /// <summary>
    /// 等待纠结时间, 纠结控制
    /// </summary>
    private void WaitStupidTimeOver()
    {
        // Called only through Invoke by its string name, so renaming the method breaks the pause
        // release without any compile error.
        justStopRun = false;
    }

    /// <summary>
    /// 决策条件, 检测感知环境是否可触发AI行为
    /// </summary>
    /// <returns></returns>
    public override bool Sense()
    {
        // A newly spawned unit never acts.
        if (character.JustBorn)
        {
            return false;
        }

        // With StupidTimeMin 0.5 and StupidTimeMax 1.5, the release fires after a random delay
        // such as 0.8 seconds. Until then, the justStopRun check below returns false.
        if (!stupidWaitInvoked)
        {
            stupidWaitInvoked = true;
            Invoke("WaitStupidTimeOver", UnityEngine.Random.Range(StupidTimeMin,StupidTimeMax));
        }

        if (justStopRun)
        {
            return false;
        }

        // Only a unit that is grounded or idling in a fight may go on to Decide. Any other state,
        // such as one set by an attack, is left alone.
        if (character.State == CharacterState.GROUND || character.State == CharacterState.IDLE_FIGHT)
        {
            return true;
        }

        return false;
    }

    public override bool UpdateTimer()
    {
        return base.UpdateTimer();
    }

    /// <summary>
    /// 目标选择
    /// </summary>
    /// <returns></returns>
    public override CharacterState Decide()
    {
        // FindTarget rewrites every field read below, so it must run before any of them is used.
        FindTarget();

        // In the pause case the unit only turns toward the stored side and gets no axis input. A
        // side of 0 leaves facing unchanged, and the side may be left over from an earlier pass
        // because the pause branch does not update it.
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
            // This branch also runs right after an attack was prepared. FindTarget then returned
            // before its warning scan, so warning is false and the unit is pushed left or right
            // toward the attack target found by SwitchDirection.
            decideResult = CharacterState.GROUND;

            character.Input.AxisState = ButtonState.DOWN_OR_HELD;

            // When warning is set, the axis points straight at the nearest warned enemy and can
            // include a vertical part. For example, self at (0,0) and target at (3,4) give an axis
            // of (0.6,0.8). Without warning, the axis is purely horizontal.
            if (minDistanceCharacterIsInMyLeftOrRight == -1)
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
                // Side 0 means the warning scan hit colliders but kept no valid enemy. An Opponent
                // to the right of the player base moves left, and otherwise moves right.
                if (character.TeamType == TeamType.Opponent)
                {
                    if (transform.position.x > FightSceneManager.Instance.PlayerBase.transform.position.x)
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
                    // A non-Opponent unit does the same thing, using the enemy base's x position.
                    if (transform.position.x > FightSceneManager.Instance.EnemyBase.transform.position.x)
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

    public override void Damaged(DamageInfo info)
    {
        base.Damaged(info);
    }

    public override void Killed(DamageInfo info)
    {
        base.Killed(info);
    }

    public override void OnGameWin(object sender, EventArgs e)
    {
        base.OnGameWin(sender, e);
    }

    public override void OnGameFail(object sender, EventArgs e)
    {
        base.OnGameFail(sender, e);
    }

    /// <summary>
    /// Refreshes targeting state in three stages: an attack-range scan per attack, attack choice or
    /// a pause, and then a warning scan. Each early return skips the later stages.
    /// </summary>
    private void FindTarget()
    {
        // Distances start at float.MaxValue so that any real distance is smaller. When a list
        // stays empty, the range checks further down compare against MaxValue and fail.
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

        // The null check also excludes passive attacks, because Init left their slots unassigned.
        if (!character.CharacterData.attackId_1.Equals("-1") && attack1 != null)
        {
            // A zero direction and zero distance turn the cast into an overlap test of a circle
            // around the unit with the attack's range as radius. No layer mask is passed, so the
            // default raycast layers are hit.
            hitCount_attack1 = Physics2D.CircleCastNonAlloc(new Vector2(transform.position.x, transform.position.y),
                character.CharacterData.attackDistance_1,
                Vector2.zero,
                raycastHit2DArray_attack1,
                0f);

            if (hitCount_attack1 > 0)
            {
                for (int i = 0; i < hitCount_attack1; i++)
                {
                    hitCharacter = raycastHit2DArray_attack1[i].GetCharacter();

                    // Colliders without a Character, such as scenery, are ignored.
                    if (hitCharacter == null) continue;

                    // 攻击自己阵营的角色，直接跳过
                    if (hitCharacter.TeamType == character.TeamType)
                    {
                        continue;
                    }

                    // 1.保留攻击范围内的地面和空中
                    if ((attack1.attackData.targetType & AttackTargetType.ToGround) != 0)
                    {
                        if (hitCharacter.CharacterData.selfType == CharacterType.Ground ||
                            hitCharacter.CharacterData.selfType == CharacterType.Base)
                        {
                            myTargetList_attack1.Add(hitCharacter);
                            continue;
                        }
                    }

                    // This is an else-if chain, so a Sky target already matched by ToSky never
                    // reaches the building check.
                    if ((attack1.attackData.targetType & AttackTargetType.ToSky) != 0
                        && hitCharacter.CharacterData.selfType == CharacterType.Sky)
                    {
                        myTargetList_attack1.Add(hitCharacter);
                    }
                    // 2.保留攻击范围内的建筑(建筑为不可移动单位)
                    else if ((attack1.attackData.targetType & AttackTargetType.ToBuilding) != 0)
                    {
                        if (hitCharacter.CharacterData.selfType == CharacterType.Building ||
                            hitCharacter.CharacterData.selfType == CharacterType.Base)
                        {
                            myTargetList_attack1.Add(hitCharacter);
                        }
                    }
                }
            }
        }

        // The second attack is handled the same way, with its own range, buffer and list.
        if (!character.CharacterData.attackId_2.Equals("-1") && attack2 != null)
        {
            hitCount_attack2 = Physics2D.CircleCastNonAlloc(new Vector2(transform.position.x, transform.position.y),
                character.CharacterData.attackDistance_2,
                Vector2.zero,
                raycastHit2DArray_attack2,
                0f);

            if (hitCount_attack2 > 0)
            {
                for (int i = 0; i < hitCount_attack2; i++)
                {
                    hitCharacter = raycastHit2DArray_attack2[i].GetCharacter();

                    if (hitCharacter == null) continue;

                    // 攻击自己阵营的角色，直接跳过
                    if (hitCharacter.TeamType == character.TeamType)
                    {
                        continue;
                    }

                    // 1.保留攻击范围内的地面和空中
                    if ((attack2.attackData.targetType & AttackTargetType.ToGround) != 0)
                    {
                        if (hitCharacter.CharacterData.selfType == CharacterType.Ground ||
                            hitCharacter.CharacterData.selfType == CharacterType.Base)
                        {
                            myTargetList_attack2.Add(hitCharacter);
                            continue;
                        }
                    }

                    if ((attack2.attackData.targetType & AttackTargetType.ToSky) != 0
                        && hitCharacter.CharacterData.selfType == CharacterType.Sky)
                    {
                        myTargetList_attack2.Add(hitCharacter);
                    }
                    // 2.保留攻击范围内的建筑(建筑为不可移动单位)
                    else if ((attack2.attackData.targetType & AttackTargetType.ToBuilding) != 0)
                    {
                        if (hitCharacter.CharacterData.selfType == CharacterType.Building ||
                            hitCharacter.CharacterData.selfType == CharacterType.Base)
                        {
                            myTargetList_attack2.Add(hitCharacter);
                        }
                    }
                }
            }
        }

        // 从这些攻击目标中找到离自己最近的
        if (myTargetList_attack1.Count > 0)
        {    
            // The first target seeds the minimum, and the loop below checks it again with no
            // effect. Distance is measured from this unit's front point to the nearer of the
            // target's front and back points. For example, front points 3 apart with the back
            // point 4 away give a distance of 3.
            minDistanceCharacter_attack1 = myTargetList_attack1[0];
            minDistance_attack1 = Mathf.Min((character.FrontPoint - myTargetList_attack1[0].FrontPoint).magnitude,
                (character.FrontPoint - myTargetList_attack1[0].BackPoint).magnitude);
        }

        // Because the comparison is strict, the earliest target in the list wins a tie.
        for (int i = 0; i < myTargetList_attack1.Count; i++)
        {
            distanceCache = Mathf.Min((character.FrontPoint - myTargetList_attack1[i].FrontPoint).magnitude,
                (character.FrontPoint - myTargetList_attack1[i].BackPoint).magnitude);

            if (distanceCache < minDistance_attack1)
            {
                minDistanceCharacter_attack1 = myTargetList_attack1[i];
                minDistance_attack1 = distanceCache;
            }
        }

        if (myTargetList_attack2.Count > 0)
        {
            // The nearest target for the second attack is found the same way.
            minDistanceCharacter_attack2 = myTargetList_attack2[0];
            minDistance_attack2 = Mathf.Min((character.FrontPoint - myTargetList_attack2[0].FrontPoint).magnitude,
                (character.FrontPoint - myTargetList_attack2[0].BackPoint).magnitude);
        }

        for (int i = 0; i < myTargetList_attack2.Count; i++)
        {
            distanceCache = Mathf.Min((character.FrontPoint - myTargetList_attack2[i].FrontPoint).magnitude,
                (character.FrontPoint - myTargetList_attack2[i].BackPoint).magnitude);

            if (distanceCache < minDistance_attack2)
            {
                minDistanceCharacter_attack2 = myTargetList_attack2[i];
                minDistance_attack2 = distanceCache;
            }
        }

        // 攻击优先级 : 大招 > 普通攻击 > 都没CD, 走向目标
        if (attack1 != null 
            && attack1.attackData.attackType == AttackType.Skill 
            && minDistanceCharacter_attack1 != null 
            && attack1.CurrentCD <= 0)
        {
            // Priority order is: a Skill in slot 1, a Skill in slot 2, any attack in slot 1, then
            // any attack in slot 2. An attack is ready when its CurrentCD is at or below 0. The
            // index passed (0 or 1) is the AttackList slot.
            attacks_Mx100.PrepareAttackData(minDistanceCharacter_attack1, 0);
            PrepareAttack = true;

            // Sets the side field as well as facing. The return right after skips the warning
            // scan, so Decide steers by this side.
            SwitchDirection(minDistanceCharacter_attack1);

            RefreshDebugLog(0);

            return;
        }
        else if (attack2 != null
            && attack2.attackData.attackType == AttackType.Skill
            && minDistanceCharacter_attack2 != null
            && attack2.CurrentCD <= 0)
        {
            attacks_Mx100.PrepareAttackData(minDistanceCharacter_attack2, 1);
            PrepareAttack = true;

            SwitchDirection(minDistanceCharacter_attack2);

            RefreshDebugLog(1);

            return;
        }
        else if (attack1 != null
            && minDistanceCharacter_attack1 != null
            && attack1.CurrentCD <= 0)
        {
            // This branch is reached only when neither slot offers a ready Skill. It prepares slot
            // 1 whatever its attack type.
            attacks_Mx100.PrepareAttackData(minDistanceCharacter_attack1, 0);
            PrepareAttack = true;

            SwitchDirection(minDistanceCharacter_attack1);

            RefreshDebugLog(0);

            return;
        }
        else if (attack2 != null
            && minDistanceCharacter_attack2 != null
            && attack2.CurrentCD <= 0)
        {
            attacks_Mx100.PrepareAttackData(minDistanceCharacter_attack2, 1);
            PrepareAttack = true;

            SwitchDirection(minDistanceCharacter_attack2);

            RefreshDebugLog(1);

            return;
        }
        else
        {
            // 无法攻击的情况下，要判断可攻击范围内是否有目标，如果有则站桩等CD。
            float checkAttackRange = -1;
            // 只有一个攻击范围，一个主动技能
            if (character.CharacterData.attackDistance_1 < 0)
            {
                // A negative range marks a missing attack. If slot 2's range exceeds the distance
                // to its nearest target, the unit pauses. With no target, the distance is still
                // MaxValue and the check fails.
                checkAttackRange = character.CharacterData.attackDistance_2;
                if (checkAttackRange > minDistance_attack2)
                {
                    hasFindOpponentButCDisNotOver = true;
                    // Requests a pause. Decide will idle, and the next Sense call schedules
                    // WaitStupidTimeOver to end it.
                    justStopRun = true;
                    stupidWaitInvoked = false;

                    return;
                }
            }
            // 只有一个攻击范围，一个普通技能
            else if (character.CharacterData.attackDistance_2 < 0)
            {
                // Only slot 1 has a range, so the same check is made against slot 1's nearest
                // target.
                checkAttackRange = character.CharacterData.attackDistance_1;
                if (checkAttackRange > minDistance_attack1)
                {
                    hasFindOpponentButCDisNotOver = true;
                    justStopRun = true;
                    stupidWaitInvoked = false;

                    return;
                }
            }
            // 有两个攻击范围，一个普通技能，一个主动技能
            else if (character.CharacterData.attackDistance_1 > 0 && character.CharacterData.attackDistance_2 > 0)
            {
                // The larger range is tested against both minima. For example, with ranges 2 and 5
                // and slot 1's nearest target at 1.5, 5 > 1.5 and the unit pauses.
                checkAttackRange = Mathf.Max(character.CharacterData.attackDistance_1, character.CharacterData.attackDistance_2);
                if (checkAttackRange > minDistance_attack1 || checkAttackRange > minDistance_attack2)
                {
                    hasFindOpponentButCDisNotOver = true;
                    justStopRun = true;
                    stupidWaitInvoked = false;

                    return;
                }
            }
        }

        // 2.敌人进入警示范围
        hitCount_warning = Physics2D.CircleCastNonAlloc(new Vector2(transform.position.x, transform.position.y),
            character.CharacterData.warningDistance,
            Vector2.zero,
            raycastHit2DArray_warning,
            0f);
        
        // Reached only when no attack was prepared and no pause was set. The warning radius is
        // filtered with the character's own targetType rather than either attack's flags.
        if (hitCount_warning > 0)
        {
            for (int i = 0; i < hitCount_warning; i++)
            {
                hitCharacter = raycastHit2DArray_warning[i].GetCharacter();

                if (hitCharacter == null) continue;

                // The unit's own collider is skipped here before the team check.
                if (hitCharacter == character) continue;

                // 攻击自己阵营的角色，直接跳过
                if (hitCharacter.TeamType == character.TeamType) continue;

                if ((targetType & AttackTargetType.ToGround) != 0)
                {
                    if (hitCharacter.CharacterData.selfType == CharacterType.Ground ||
                        hitCharacter.CharacterData.selfType == CharacterType.Base)
                    {
                        myTargetList_warning.Add(raycastHit2DArray_warning[i].GetCharacter());
                        continue;
                    }
                }

                if ((targetType & AttackTargetType.ToSky) != 0
                    && hitCharacter.CharacterData.selfType == CharacterType.Sky)
                {
                    myTargetList_warning.Add(raycastHit2DArray_warning[i].GetCharacter());
                }
                else if ((targetType & AttackTargetType.ToBuilding) != 0)
                {
                    if (hitCharacter.CharacterData.selfType == CharacterType.Building ||
                        hitCharacter.CharacterData.selfType == CharacterType.Base)
                    {
                        myTargetList_warning.Add(raycastHit2DArray_warning[i].GetCharacter());
                    }
                }
            }

            if (myTargetList_warning.Count > 0)
            {
                // Warning is set only when at least one valid enemy is kept, and Decide then aims
                // straight at it.
                warning = true;
            }

            if (myTargetList_warning.Count > 0)
            {
                minDistanceCharacter_warning = myTargetList_warning[0];
                minDistance_warning = Mathf.Min((character.FrontPoint - myTargetList_warning[0].FrontPoint).magnitude,
                    (character.FrontPoint - myTargetList_warning[0].BackPoint).magnitude);
            }
            else if(myTargetList_warning.Count == 0)
            {
                // 重置自己朝向
                minDistanceCharacterIsInMyLeftOrRight = 0;

                // Side 0 makes Decide fall back to base-relative steering. This path returns
                // before RefreshDebugLog.
                return;
            }

            for (int i = 0; i < myTargetList_warning.Count; i++)
            {
                distanceCache = Mathf.Min((character.FrontPoint - myTargetList_warning[i].FrontPoint).magnitude,
                    (character.FrontPoint - myTargetList_warning[i].BackPoint).magnitude);

                // 找出离自己最近的一个可攻击敌人
                if (distanceCache < minDistance_warning)
                {
                    minDistanceCharacter_warning = myTargetList_warning[i];
                    minDistance_warning = distanceCache;
                }
            }

            // An enemy at exactly the same x is treated as being on the left.
            if (minDistanceCharacter_warning.transform.position.x > transform.position.x)
            {
                minDistanceCharacterIsInMyLeftOrRight = 1;
            }
            else
            {
                minDistanceCharacterIsInMyLeftOrRight = -1;
            }
        }
        else
        {
            // 警戒范围未检测到敌人，移动方向设置离野怪塔最近的方向
            // 在我方玩家的左边时，向右移动
            if (character.TeamType == TeamType.Player)
            {
                // When nothing at all is hit, Player units head right and Opponent units head
                // left. Any other team type keeps its previous side.
                minDistanceCharacterIsInMyLeftOrRight = 1;
            }
            // 在我方敌人的右面时，向左移动
            if(character.TeamType == TeamType.Opponent)
            {
                minDistanceCharacterIsInMyLeftOrRight = -1;
            }
        }

        // An index of -1 records that no attack was prepared this pass.
        RefreshDebugLog(-1);
    }

    /// <summary>
    /// Updates both the stored side and the character's facing. An equal x counts as left.
    /// </summary>
    private void SwitchDirection(Character target)
    {
        if (target.transform.position.x > character.transform.position.x)
        {
            minDistanceCharacterIsInMyLeftOrRight = 1;
            character.SwitchDirection(1);
        }
        else
        {
            minDistanceCharacterIsInMyLeftOrRight = -1;
            character.SwitchDirection(-1);
        }
    }

    private void RefreshDebugLog(int skillIndex)
    {
        // Copies this pass's list sizes, nearest targets and chosen slot into the DebugLog found
        // in Init, which must exist or these writes throw.
        debugLog.warningNum = myTargetList_warning.Count;
        debugLog.attack1Num = myTargetList_attack1.Count;
        debugLog.attack2Num = myTargetList_attack2.Count;
        debugLog.MinDistanceCharacter1 = minDistanceCharacter_attack1;
        debugLog.MinDistanceCharacter2 = minDistanceCharacter_attack2;
        debugLog.SkillIndex = skillIndex;
    }
}
