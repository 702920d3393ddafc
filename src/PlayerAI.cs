/*
 * Steers a unit that attacks with its first attack slot only. Sense allows a decision only in
 * GROUND or IDLE_FIGHT while no attack is running. Decide then calls FindTarget, which scans a
 * circle of attackDistance_1 for enemies of a matching type and picks the nearest. If attack1 is
 * ready, FindTarget hands that target to Attacks_Player. Decide always returns IDLE_FIGHT and,
 * unless the unit is holding, sets the input axis to zero.
 */
using System.Collections.Generic;
using UnityEngine;
using ZendaRa.StrategyGameKit;
using DG.Tweening;
/// <summary>
/// 玩家只能攻击Opponent
/// </summary>
public class PlayerAI : AI
{
    /// <summary>
    /// Set from AttackList[0] only when slot 1 has an id other than "-1" and is not passive; while
    /// it is null, the scan still finds hits but keeps none of them.
    /// </summary>
    private Attack attack1;
    private Dictionary<string, AttackData> attackDataDictionary;
    private Attacks_Player attacks_Player;
    private GameObject skeleton;
    private Transform aimPoint;

    public DebugLog debugLog;

    //记录决策结果的最终状态
    private CharacterState decideResult;
    //最近的单位
    private Character minDistanceCharacter_attack1;
    private float minDistance_attack1;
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

    private int hitCount_attack1;
    /// <summary>
    /// Set when the nearest target is inside attackDistance_1 but attack1 could not be prepared;
    /// this can only happen when attackDistance_2 is negative.
    /// </summary>
    private bool hasFindOpponentButCDisNotOver;

    public bool PrepareAttack;

    private List<Character> myTargetList_attack1;

    private RaycastHit2D[] raycastHit2DArray_attack1;

    #region Properties

    public override Character CurrentTarget { get => base.CurrentTarget; set => base.CurrentTarget = value; }

    #endregion

    #region Methods

    /// <summary>
    /// Clears the recorded side; FindTarget also writes 0 there at the end of most calls.
    /// </summary>
    public override void Reset()
    {
        base.Reset();
        minDistanceCharacterIsInMyLeftOrRight = 0;
    }

    public override void Init(Character character)
    {
        base.Init(character);

        myTargetList_attack1 = new List<Character>();
        raycastHit2DArray_attack1 = new RaycastHit2D[100];

        attackDataDictionary = StrategyGameData.Instance.attackDataConfig.attackDataDictionary;
        skeleton = transform.Find("Skeleton").gameObject;
        aimPoint = transform.FindDeepChild("AimPoint");
        debugLog = GetComponentInChildren<DebugLog>(true);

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

        // Direct cast: a character whose Attacks is not an Attacks_Player throws
        // InvalidCastException here.
        attacks_Player = (Attacks_Player)character.Attacks;
        targetType = character.CharacterData.targetType;
    }

    /// <summary>
    /// There is no hold timer here; only a running attack, or a state other than GROUND or
    /// IDLE_FIGHT, blocks a new decision.
    /// </summary>
    public override bool Sense()
    {
        if (character.State == CharacterState.GROUND ||
            character.State == CharacterState.IDLE_FIGHT)
        {
            if (character.Attacks.IsAttacking)
            {
                return false;
            }
            return true;
        }
        return false;
    }


    public override bool UpdateTimer()
    {
        return base.UpdateTimer();
    }

    /// <summary>
    /// Both branches return IDLE_FIGHT. They differ only in that a hold leaves the input untouched,
    /// while any other outcome zeroes the axis with AxisState DOWN_OR_HELD.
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
            character.Input.Axis = Vector2.zero;
            decideResult = CharacterState.IDLE_FIGHT;
            character.Input.AxisState = ButtonState.DOWN_OR_HELD;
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
        minDistanceCharacter_attack1 = null;
        minDistance_attack1 = float.MaxValue;
        hitCharacter = null;
        hitCount_attack1 = 0;
        hasFindOpponentButCDisNotOver = false;
        PrepareAttack = false;

        myTargetList_attack1.Clear();

        opponentTeamList = CharacterLoader.Instance.OpponentTeamList;
        playerTeamList = CharacterLoader.Instance.PlayerTeamList;

        //索敌并选择最近的目标
        hitCount_attack1 = Physics2D.CircleCastNonAlloc(new Vector2(transform.position.x, transform.position.y), character.CharacterData.attackDistance_1, Vector2.zero, raycastHit2DArray_attack1, 0);
        // The cast runs even when there is no attack1; this null check then discards every hit.
        if (hitCount_attack1 > 0 && attack1 != null)
        {
            for (int i = 0; i < hitCount_attack1; i++)
            {
                hitCharacter = raycastHit2DArray_attack1[i].GetCharacter();
                if (hitCharacter == null)
                {
                    continue;
                }
                if (hitCharacter.TeamType == character.TeamType)
                {
                    continue;
                }
                // Base units match both ToGround and ToBuilding. The continue after a ground match
                // stops a Base enemy from being added twice when the mask has both flags: with
                // ToGround|ToBuilding, a Base hit is added once, by this first branch.
                if ((attack1.attackData.targetType & AttackTargetType.ToGround) != 0)
                {
                    if (hitCharacter.CharacterData.selfType == CharacterType.Ground ||
                        hitCharacter.CharacterData.selfType == CharacterType.Base)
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
                    if (hitCharacter.CharacterData.selfType == CharacterType.Building ||
                       hitCharacter.CharacterData.selfType == CharacterType.Base)
                    {
                        myTargetList_attack1.Add(hitCharacter);
                    }
                }
            }
        }

        if (myTargetList_attack1.Count > 0)
        {
            minDistanceCharacter_attack1 = myTargetList_attack1[0];
            // Nearest target by the smaller of the distances from this unit's FrontPoint to the
            // target's FrontPoint and BackPoint; ties keep the earliest hit.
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

        // This Skill branch and the general branch below make the same call with slot 1's id, so
        // any ready attack1 that has a target gets prepared; the unit is not turned to face the
        // target.
        if (attack1 != null && attack1.attackData.attackType == AttackType.Skill && minDistanceCharacter_attack1 != null && attack1.CurrentCD <= 0)
        {
            attacks_Player.PrepareAttackData(minDistanceCharacter_attack1, character.CharacterData.attackId_1);
            PrepareAttack = true;
            RefreshDebugLog();
            return;
        }

        if (attack1 != null && minDistanceCharacter_attack1 != null && attack1.CurrentCD <= 0)
        {
            attacks_Player.PrepareAttackData(minDistanceCharacter_attack1, character.CharacterData.attackId_1);
            PrepareAttack = true;
            RefreshDebugLog();
            return;
        }

        float distanceCache_attackDistance = -1;

        // Holding applies only when attackDistance_2 is negative; then a target closer than
        // attackDistance_1 sets the hold flag and returns, skipping the side reset and the debug
        // refresh. With attackDistance_2 at 0 or above, the unit never holds.
        if (character.CharacterData.attackDistance_2 < 0)
        {
            distanceCache_attackDistance = character.CharacterData.attackDistance_1;
            if (distanceCache_attackDistance > minDistance_attack1)
            {
                hasFindOpponentButCDisNotOver = true;
                return;
            }
        }

        minDistanceCharacterIsInMyLeftOrRight = 0;
        RefreshDebugLog();
    }

    /// <summary>
    /// Reports the slot 1 target count to the DebugLog found in Init; it throws when none was found
    /// or assigned.
    /// </summary>
    private void RefreshDebugLog()
    {
        debugLog.attack1Num = myTargetList_attack1.Count;
    }
    #endregion
}
