/*
 * Steers a unit that moves horizontally and attacks the nearest enemy in reach of one of its two
 * attack slots. Each time Decide runs, it calls FindTarget. FindTarget resets its per-call state
 * and scans circles around the unit for opponents whose type matches. It then either prepares an
 * attack on Attacks_Mx100 or puts the unit on hold. A hold sets justStopRun, so Sense returns
 * false until a randomly delayed Invoke clears it; the next Sense call schedules that delay
 * itself. Unless the unit is held, Decide returns GROUND and points the input axis right for the
 * player team, left for any other team, or towards the nearest enemy in warning range.
 */
using System.Collections.Generic;
using UnityEngine;
using ZendaRa.StrategyGameKit;
using DG.Tweening;

public class AI_Mx111 : AI
{
    /// <summary>
    /// Set in Init from AttackList[0] only when slot 1 has an id other than "-1" whose attack is
    /// not passive; otherwise it is null after a first Init, and FindTarget skips slot 1.
    /// </summary>
    private Attack attack1;
    /// <summary>
    /// Same as attack1 for slot 2, taken from AttackList[1]; index 1 is also the slot number passed
    /// to PrepareAttackData for it.
    /// </summary>
    private Attack attack2;
    private Dictionary<string, AttackData> attackDataDictionary;
    /// <summary>
    /// Cast of character.Attacks made in Init; FindTarget hands it the chosen target and the slot
    /// index, 0 or 1.
    /// </summary>
    private Attacks_Mx100 attacks_Mx100;
    private GameObject skeleton;
    private Transform aimPoint;

    public DebugLog debugLog;
    /// <summary>
    /// Bounds in seconds for the random delay Sense waits after FindTarget puts the unit on hold; a
    /// new delay is drawn for each hold.
    /// </summary>
    public float StupidTimeMin;
    public float StupidTimeMax;
    /// <summary>
    /// False means a hold has started and its timer still has to be scheduled; Sense sets it back
    /// to true when it calls Invoke, so each hold schedules one timer.
    /// </summary>
    private bool stupidWaitInvoked;

    //记录决策结果的最终状态
    private CharacterState decideResult;
    //最近的单位
    private Character minDistanceCharacter_attack1;
    private Character minDistanceCharacter_attack2;
    /// <summary>
    /// Nearest opponent in warning range; Decide steers towards it only while warning is true, and
    /// FindTarget sets warning only in the branch that also fills this field.
    /// </summary>
    private Character minDistanceCharacter_warning;
    /// <summary>
    /// Distances run from this unit's FrontPoint to the nearer of a target's FrontPoint and
    /// BackPoint; float.MaxValue means no target was found in this call.
    /// </summary>
    private float minDistance_attack1;
    private float minDistance_attack2;
    private float minDistance_warning;
    /// <summary>
    /// 0 无人；+1 minDistanceCharacter位于右侧，-1 minDistanceCharacter位于左侧
    /// </summary>
    private int minDistanceCharacterIsInMyLeftOrRight;

    private float distanceCache;
    private Character hitCharacter;

    //团队
    private AttackTargetType targetType;
    protected List<Character> opponentTeamList;
    protected List<Character> playerTeamList;

    //层级mask
    private int layerMask;

    private int hitCount_warning;
    private int hitCount_attack1;
    private int hitCount_attack2;
    /// <summary>
    /// True only when the last FindTarget reached the warning scan and kept at least one opponent;
    /// a prepared attack or a hold returns before that scan, so it stays false in those cases.
    /// </summary>
    private bool warning;
    private bool warningRangeHasTarget;
    /// <summary>
    /// Set when an opponent lies within attack range but no attack could be prepared; Decide then
    /// returns IDLE_FIGHT and leaves the input as it was.
    /// </summary>
    private bool hasFindOpponentButCDisNotOver;

    /// <summary>
    /// Set in the same step that calls PrepareAttackData and cleared at the start of every
    /// FindTarget.
    /// </summary>
    public bool PrepareAttack;

    private List<Character> myTargetList_attack1;
    private List<Character> myTargetList_attack2;
    private List<Character> myTargetList_warning;

    /// <summary>
    /// Allocated once in Init so the circle casts made on each decision create no new arrays.
    /// </summary>
    private RaycastHit2D[] raycastHit2DArray_attack1;
    private RaycastHit2D[] raycastHit2DArray_attack2;
    private RaycastHit2D[] raycastHit2DArray_warning;
    /// <summary>
    /// While true, Sense returns false and no decision is made; the hold branches of FindTarget set
    /// it, and WaitStupidTimeOver or Reset clear it.
    /// </summary>
    private bool justStopRun;

    #region Properties

    public override CharacterPart DamagePart { get => base.DamagePart; set => base.DamagePart = value; }
    public override Character CurrentTarget { get => base.CurrentTarget; set => base.CurrentTarget = value; }
    public bool IsWarning { get => warning; }
    public bool WarningRangeHasTarget { get => warningRangeHasTarget; }

    #endregion

    #region Methods

    /// <summary>
    /// Clears any hold in progress and marks no timer as pending; a timer already scheduled with
    /// Invoke still runs later and only clears justStopRun again.
    /// </summary>
    public override void Reset()
    {
        base.Reset();
        stupidWaitInvoked = true;
        justStopRun = false;
    }

    public override void Init(Character character)
    {
        base.Init(character);

        myTargetList_attack1 = new List<Character>();
        myTargetList_attack2 = new List<Character>();
        myTargetList_warning = new List<Character>();

        raycastHit2DArray_attack1 = new RaycastHit2D[100];
        raycastHit2DArray_attack2 = new RaycastHit2D[100];
        raycastHit2DArray_warning = new RaycastHit2D[100];

        // The dictionary lookups below throw KeyNotFoundException for a slot id missing from the
        // attack config; "-1" is checked first, so an empty slot is never looked up.
        attackDataDictionary = StrategyGameData.Instance.attackDataConfig.attackDataDictionary;
        // transform.Find returns null when no direct child is named Skeleton, and .gameObject then
        // throws.
        skeleton = transform.Find("Skeleton").gameObject;
        aimPoint = transform.FindDeepChild("AimPoint");
        // Passing true also finds a DebugLog on an inactive child; RefreshDebugLog writes to it on
        // most FindTarget calls.
        debugLog = GetComponentInChildren<DebugLog>(true);

        if (!character.CharacterData.attackId_1.Equals("-1"))
        {
            // A passive attack leaves the field unassigned, so this AI never triggers that slot.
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

        // Direct cast: a character whose Attacks is not an Attacks_Mx100 throws
        // InvalidCastException here.
        attacks_Mx100 = (Attacks_Mx100)character.Attacks;
        targetType = character.CharacterData.targetType;
        // Starts with no hold timer pending, so the first Sense goes straight to the state check.
        stupidWaitInvoked = true;
    }

    /// <summary>
    /// Reached only by name through Invoke in Sense, so renaming it stops the timer from working
    /// without any compile error.
    /// </summary>
    private void WaitStupidTimeOver()
    {
        justStopRun = false;
    }
    /// <summary>
    /// Gates Decide: returns true only in GROUND or IDLE_FIGHT and never while a hold is running.
    /// The first call after a hold schedules WaitStupidTimeOver. For example, with bounds 0.5 and
    /// 1.5 the unit sits out for a time between those seconds before it decides again.
    /// </summary>
    public override bool Sense()
    {
        if (!stupidWaitInvoked)
        {
            stupidWaitInvoked = true;
            Invoke("WaitStupidTimeOver", Random.Range(StupidTimeMin, StupidTimeMax));
        }
        if (justStopRun)
        {
            return false;
        }
        if (character.State == CharacterState.GROUND ||
            character.State == CharacterState.IDLE_FIGHT)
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
    /// Runs FindTarget and turns its flags into a state. A hold keeps the current input and returns
    /// IDLE_FIGHT. Every other outcome returns GROUND with the axis held down, and that includes a
    /// freshly prepared attack, where warning is false.
    /// </summary>
    public override CharacterState Decide()
    {
        FindTarget();
        if (hasFindOpponentButCDisNotOver)
        {
            decideResult = CharacterState.IDLE_FIGHT;
        }
        else
        {
            decideResult = CharacterState.GROUND;
            character.Input.AxisState = ButtonState.DOWN_OR_HELD;
            if (character.TeamType == TeamType.Player)
            {
                if (warning)
                {
                    // Direction to the nearest warning target, normalised so only the direction
                    // counts; a 2D offset of (3, 4) becomes an axis of (0.6, 0.8).
                    character.Input.Axis = (minDistanceCharacter_warning.transform.position - character.transform.position).ToVector2().normalized;
                }
                else
                {
                    // With no enemy in warning range, player units advance to the right.
                    character.Input.Axis = Vector2.right;
                }
            }
            else
            {
                if (warning)
                {
                    character.Input.Axis = (minDistanceCharacter_warning.transform.position - character.transform.position).ToVector2().normalized;
                }
                else
                {
                    // Opponents, and any team other than Player, advance to the left.
                    character.Input.Axis = Vector2.left;
                }
            }
        }
        return decideResult;
    }

    /// <summary>
    /// These overrides only forward to AI, so damage, death and game-end handling come from the
    /// base class.
    /// </summary>
    public override void Damaged(DamageInfo info)
    {
        base.Damaged(info);
    }

    public override void Killed(DamageInfo info)
    {
        base.Killed(info);
    }

    public override void OnGameWin(object sender, System.EventArgs e)
    {
        base.OnGameWin(sender, e);
    }

    public override void OnGameFail(object sender, System.EventArgs e)
    {
        base.OnGameFail(sender, e);
    }

    /// <summary>
    /// 查找目标
    /// </summary>
    private void FindTarget()
    {
        // Every per-call result is reset first, so flags, lists and targets never carry over from
        // the last call; minDistanceCharacterIsInMyLeftOrRight is the exception and keeps its old
        // value unless a later step writes it.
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

        // The team lists are refreshed on each call, but the scans below find targets through
        // physics, not through these lists.
        opponentTeamList = CharacterLoader.Instance.OpponentTeamList;
        playerTeamList = CharacterLoader.Instance.PlayerTeamList;

        //索敌并选择最近的目标
        if (!character.CharacterData.attackId_1.Equals("-1") && attack1 != null)
        {
            // A zero-length cast with Vector2.zero works as an overlap test on the circle. No
            // layer mask is given, so every layer is hit and this relies on GetCharacter and the
            // shown filters. Results past 100 hits are dropped.
            hitCount_attack1 = Physics2D.CircleCastNonAlloc(new Vector2(transform.position.x, transform.position.y), character.CharacterData.attackDistance_1, Vector2.zero, raycastHit2DArray_attack1, 0);
            if (hitCount_attack1 > 0)
            {
                for (int i = 0; i < hitCount_attack1; i++)
                {
                    hitCharacter = raycastHit2DArray_attack1[i].GetCharacter();
                    if (hitCharacter == null)
                    {
                        continue;
                    }
                    // Own-team hits, including this unit itself, are skipped here. attack1 is
                    // non-null at this point, since a passive attack in a non "-1" slot skips the
                    // scan.
                    if (hitCharacter.TeamType == character.TeamType)
                    {
                        continue;
                    }
                    // targetType is a bit mask, and a hit is kept when one of its flags matches
                    // the hit's selfType. With ToGround|ToSky set, a Ground or Sky enemy is kept
                    // and a Building is dropped. The else-if chain adds a hit at most once.
                    if ((attack1.attackData.targetType & AttackTargetType.ToGround) != 0 && hitCharacter.CharacterData.selfType == CharacterType.Ground)
                    {
                        myTargetList_attack1.Add(hitCharacter);
                    }
                    else if ((attack1.attackData.targetType & AttackTargetType.ToSky) != 0 && hitCharacter.CharacterData.selfType == CharacterType.Sky)
                    {
                        myTargetList_attack1.Add(hitCharacter);
                    }
                    else if ((attack1.attackData.targetType & AttackTargetType.ToBuilding) != 0 && hitCharacter.CharacterData.selfType == CharacterType.Building)
                    {
                        myTargetList_attack1.Add(hitCharacter);
                    }
                }
            }
        }

        // Slot 2 repeats the slot 1 scan with attackDistance_2 and attack2's own target mask.
        if (!character.CharacterData.attackId_2.Equals("-1") && attack2 != null)
        {
            hitCount_attack2 = Physics2D.CircleCastNonAlloc(new Vector2(transform.position.x, transform.position.y), character.CharacterData.attackDistance_2, Vector2.zero, raycastHit2DArray_attack2, 0);
            if (hitCount_attack2 > 0)
            {
                for (int i = 0; i < hitCount_attack2; i++)
                {
                    hitCharacter = raycastHit2DArray_attack2[i].GetCharacter();
                    if (hitCharacter == null)
                    {
                        continue;
                    }
                    if (hitCharacter.TeamType == character.TeamType)
                    {
                        continue;
                    }
                    if ((attack2.attackData.targetType & AttackTargetType.ToGround) != 0 && hitCharacter.CharacterData.selfType == CharacterType.Ground)
                    {
                        myTargetList_attack2.Add(hitCharacter);
                    }
                    else if ((attack2.attackData.targetType & AttackTargetType.ToSky) != 0 && hitCharacter.CharacterData.selfType == CharacterType.Sky)
                    {
                        myTargetList_attack2.Add(hitCharacter);
                    }
                    else if ((attack2.attackData.targetType & AttackTargetType.ToBuilding) != 0 && hitCharacter.CharacterData.selfType == CharacterType.Building)
                    {
                        myTargetList_attack2.Add(hitCharacter);
                    }
                }
            }
        }

        if (myTargetList_attack1.Count > 0)
        {
            // Seeding with the first entry and then looping from index 0 keeps the strict < test,
            // so on equal distances the earliest hit wins. Example: with own FrontPoint (0,0), a
            // target with FrontPoint (3,0) and BackPoint (1,0) counts as 1 away.
            minDistanceCharacter_attack1 = myTargetList_attack1[0];
            minDistance_attack1 = Mathf.Min((character.FrontPoint - myTargetList_attack1[0].FrontPoint).magnitude, (character.FrontPoint - myTargetList_attack1[0].BackPoint).magnitude);
        }
        for (int i = 0; i < myTargetList_attack1.Count; i++)
        {
            distanceCache = Mathf.Min((character.FrontPoint - myTargetList_attack1[i].FrontPoint).magnitude, (character.FrontPoint - myTargetList_attack1[i].BackPoint).magnitude);
            if (distanceCache < minDistance_attack1)
            {
                minDistanceCharacter_attack1 = myTargetList_attack1[i];
                minDistance_attack1 = distanceCache;
            }
        }

        // Same nearest-target search for slot 2.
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
                minDistanceCharacter_attack2 = myTargetList_attack2[i];
                minDistance_attack2 = distanceCache;
            }
        }

        // Priority order: a ready Skill in slot 1, then a ready Skill in slot 2, then any ready
        // attack in slot 1, then any in slot 2. So a ready slot 2 Skill beats a ready ordinary
        // slot 1 attack. Each branch prepares the attack, turns the unit to the target and returns
        // before the hold and warning checks.
        if (attack1 != null && attack1.attackData.attackType == AttackType.Skill && minDistanceCharacter_attack1 != null && attack1.CurrentCD <= 0)
        {
            // 0 and 1 are slot indexes matching AttackList[0] and AttackList[1] in Init.
            attacks_Mx100.PrepareAttackData(minDistanceCharacter_attack1, 0);
            PrepareAttack = true;
            SwitchDirection(minDistanceCharacter_attack1);
            RefreshDebugLog();
            return;
        }
        if (attack2 != null && attack2.attackData.attackType == AttackType.Skill && minDistanceCharacter_attack2 != null && attack2.CurrentCD <= 0)
        {
            attacks_Mx100.PrepareAttackData(minDistanceCharacter_attack2, 1);
            PrepareAttack = true;
            SwitchDirection(minDistanceCharacter_attack2);
            RefreshDebugLog();
            return;
        }

        if (attack1 != null && minDistanceCharacter_attack1 != null && attack1.CurrentCD <= 0)
        {
            attacks_Mx100.PrepareAttackData(minDistanceCharacter_attack1, 0);
            PrepareAttack = true;
            SwitchDirection(minDistanceCharacter_attack1);
            RefreshDebugLog();
            return;
        }
        if (attack2 != null && minDistanceCharacter_attack2 != null && attack2.CurrentCD <= 0)
        {
            attacks_Mx100.PrepareAttackData(minDistanceCharacter_attack2, 1);
            PrepareAttack = true;
            SwitchDirection(minDistanceCharacter_attack2);
            RefreshDebugLog();
            return;
        }

        // No attack was prepared. The checks below hold the unit when its nearest target is
        // already inside attack range; with no target the distance is float.MaxValue, so no check
        // passes.
        float distanceCache_attackDistance = -1;

        // When attackDistance_1 is negative, only slot 2's range is tested, against slot 2's
        // nearest target.
        if (character.CharacterData.attackDistance_1 < 0)
        {
            distanceCache_attackDistance = character.CharacterData.attackDistance_2;
            if (distanceCache_attackDistance > minDistance_attack2)
            {
                hasFindOpponentButCDisNotOver = true;
                // Stops Sense from deciding until the random wait ends; clearing stupidWaitInvoked
                // makes the next Sense schedule that wait. This return also skips RefreshDebugLog.
                justStopRun = true;
                stupidWaitInvoked = false;
                
                return;
            }
        }
        // When attackDistance_2 is negative, only slot 1's range is tested, against slot 1's
        // nearest target.
        if (character.CharacterData.attackDistance_2 < 0)
        {
            distanceCache_attackDistance = character.CharacterData.attackDistance_1;
            if (distanceCache_attackDistance > minDistance_attack1)
            {
                hasFindOpponentButCDisNotOver = true;
                justStopRun = true;
                stupidWaitInvoked = false;
                
                return;
            }
        }
        // With both ranges positive, the larger one is tested against both nearest distances.
        // Example: ranges 2 and 5 with a slot 1 target 4 away give 5 > 4, so the unit holds even
        // though 4 is outside slot 1's range. A range of exactly 0 fits none of the three checks.
        if (character.CharacterData.attackDistance_1 > 0 && character.CharacterData.attackDistance_2 > 0)
        {
            distanceCache_attackDistance = Mathf.Max(character.CharacterData.attackDistance_1, character.CharacterData.attackDistance_2);
            if (distanceCache_attackDistance > minDistance_attack1 || distanceCache_attackDistance > minDistance_attack2)
            {
                hasFindOpponentButCDisNotOver = true;
                justStopRun = true;
                stupidWaitInvoked = false;
                
                return;
            }
        }

        // Warning scan, reached only when nothing was prepared or held; it filters by the
        // character's own targetType rather than by an attack's mask.
        hitCount_warning = Physics2D.CircleCastNonAlloc(new Vector2(transform.position.x, transform.position.y), character.CharacterData.warningDistance, Vector2.zero, raycastHit2DArray_warning, 0);
        if (hitCount_warning > 0)
        {
            for (int i = 0; i < hitCount_warning; i++)
            {
                hitCharacter = raycastHit2DArray_warning[i].GetCharacter();
                if (hitCharacter == null)
                {
                    continue;
                }
                // Self is excluded directly here; the team check below would also skip it.
                if (hitCharacter == character)
                {
                    continue;
                }
                if (hitCharacter.TeamType == character.TeamType)
                {
                    continue;
                }
                if ((targetType & AttackTargetType.ToGround) != 0 && hitCharacter.CharacterData.selfType == CharacterType.Ground)
                {
                    myTargetList_warning.Add(raycastHit2DArray_warning[i].GetCharacter());
                }
                else if ((targetType & AttackTargetType.ToSky) != 0 && hitCharacter.CharacterData.selfType == CharacterType.Sky)
                {
                    myTargetList_warning.Add(raycastHit2DArray_warning[i].GetCharacter());
                }
                else if ((targetType & AttackTargetType.ToBuilding) != 0 && hitCharacter.CharacterData.selfType == CharacterType.Building)
                {
                    myTargetList_warning.Add(raycastHit2DArray_warning[i].GetCharacter());
                }
            }

            if (myTargetList_warning.Count > 0)
            {
                warning = true;
            }
            // When hits exist but none are kept (only allies or unmatched types), the side is set
            // to 0 and the method returns without RefreshDebugLog. Zero hits skip this whole
            // block, keep the previous side and still refresh the log.
            if (myTargetList_warning.Count > 0)
            {
                minDistanceCharacter_warning = myTargetList_warning[0];
                minDistance_warning = Mathf.Min((character.FrontPoint - myTargetList_warning[0].FrontPoint).magnitude, (character.FrontPoint - myTargetList_warning[0].BackPoint).magnitude);
            }
            else
            {
                minDistanceCharacterIsInMyLeftOrRight = 0;
                return;
            }
            for (int i = 0; i < myTargetList_warning.Count; i++)
            {
                distanceCache = Mathf.Min((character.FrontPoint - myTargetList_warning[i].FrontPoint).magnitude, (character.FrontPoint - myTargetList_warning[i].BackPoint).magnitude);
                if (distanceCache < minDistance_warning)
                {
                    minDistanceCharacter_warning = myTargetList_warning[i];
                    minDistance_warning = distanceCache;
                }
            }
            // A strictly greater x counts as right (+1); an equal x counts as left (-1).
            if (minDistanceCharacter_warning.transform.position.x > character.transform.position.x)
            {
                minDistanceCharacterIsInMyLeftOrRight = 1;
            }
            else
            {
                minDistanceCharacterIsInMyLeftOrRight = -1;
            }
        }
        RefreshDebugLog();
    }

    /// <summary>
    /// Records the target's side and turns the character to face it; a target at the same x is
    /// treated as being on the left.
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

    /// <summary>
    /// Copies the three list sizes to the debug component; it throws when no DebugLog was found in
    /// Init or assigned to the public field.
    /// </summary>
    private void RefreshDebugLog()
    {
        debugLog.warningNum = myTargetList_warning.Count;
        debugLog.attack1Num = myTargetList_attack1.Count;
        debugLog.attack2Num = myTargetList_attack2.Count;
    }
    #endregion
}
