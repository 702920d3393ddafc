/*
 * Each think cycle, this script picks one unit's combat action. Sense decides whether a decision
 * runs, and Decide calls FindTarget and turns what it finds into a state and a movement input.
 * FindTarget does three circle overlaps around the unit (attack 1 range, attack 2 range, warning
 * range), keeps enemies whose type matches the target flags, and picks the nearest of each group.
 * From these it prepares an attack, holds position, or leaves a side for Decide to walk toward. A
 * hold starts a random pause that Sense schedules and WaitStupidTimeOver ends. Init must run
 * before Reset or FindTarget.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using ZendaRa.StrategyGameKit;

/// <summary>
/// Every per-decision result is kept in a field, so Decide can read what FindTarget found in the
/// same call without passing values around.
/// </summary>
public class AI_Mx104 : AI
{

    /// <summary>
    /// These are the active attacks in slots 0 and 1 of the unit's attack list. Each stays null
    /// when its id is "-1" or its data marks it passive, and every scan and attack choice below
    /// checks for null first.
    /// </summary>
    private Attack attack1;
    private Attack attack2;
    /// <summary>
    /// Shared attack configuration keyed by attack id, read in Init to learn each slot's attack
    /// type.
    /// </summary>
    private Dictionary<string, AttackData> attackDataDictionary;

    /// <summary>
    /// The unit's attack component cast to its concrete type; FindTarget hands it the chosen target
    /// and slot index through PrepareAttackData.
    /// </summary>
    private Attacks_Mx100 attacks_Mx100;

    private GameObject skeleton;

    private Transform aimPoint;

    /// <summary>
    /// Found among children, inactive ones included; RefreshDebugLog writes target counts, nearest
    /// targets and the chosen slot into it.
    /// </summary>
    public DebugLog debugLog;

    /// <summary>
    /// Bounds for the random pause after a hold, passed as the delay to Invoke. Random.Range with
    /// floats can return either bound, so equal values give a fixed pause.
    /// </summary>
    public float StupidTimeMin = 0f;

    public float StupidTimeMax;



    /// <summary>
    /// True while no pause needs scheduling. FindTarget sets it false when it holds; the next Sense
    /// sets it true again and schedules one WaitStupidTimeOver.
    /// </summary>
    private bool stupidWaitInvoked = false;



    /// <summary>
    /// State returned by Decide: IDLE_FIGHT when holding, otherwise GROUND.
    /// </summary>
    private CharacterState decideResult;

    /// <summary>
    /// Nearest enemy found by each scan, reset to null at the start of every FindTarget call.
    /// </summary>
    private Character minDistanceCharacter_attack1;

    private Character minDistanceCharacter_attack2;

    private Character minDistanceCharacter_warning;

    /// <summary>
    /// Distance from this unit's FrontPoint to the nearer of the target's FrontPoint and BackPoint.
    /// float.MaxValue means nothing was found, which makes every range comparison against it false.
    /// </summary>
    private float minDistance_attack1;

    private float minDistance_attack2;

    private float minDistance_warning;

    /// <summary>
    /// Side to move or face: -1 left, 1 right, 0 no target, in which case Decide heads for the
    /// opposing base. It is not reset at the start of FindTarget, so a path that sets nothing keeps
    /// the last value.
    /// </summary>
    private int minDistanceCharacterIsInMyLeftOrRight = 0;



    /// <summary>
    /// Scratch distance of the target being examined in the nearest-target loops.
    /// </summary>
    private float distanceCache;

    /// <summary>
    /// Character behind the current ray hit; hits without one are skipped.
    /// </summary>
    private Character hitCharacter;

    /// <summary>
    /// Unit-level target flags from the character data, used by the warning scan; the attack scans
    /// use each attack's own flags instead.
    /// </summary>
    private AttackTargetType targetType;



    /// <summary>
    /// Team lists refreshed from CharacterLoader on every FindTarget call.
    /// </summary>
    protected List<Character> opponentTeamList;

    protected List<Character> playerTeamList;



    private int layerMask;

    /// <summary>
    /// Number of results written by each circle cast, at most the buffer length of 100.
    /// </summary>
    private int hitCount_warning;

    private int hitCount_attack1;

    private int hitCount_attack2;



    /// <summary>
    /// True when the warning scan kept at least one enemy; Decide then steers straight at a target
    /// instead of moving along x only.
    /// </summary>
    private bool warning;

    private bool warningRangeHasTarget;

    /// <summary>
    /// Set when an enemy is inside attack range but no attack was prepared; Decide then stands in
    /// IDLE_FIGHT instead of walking.
    /// </summary>
    private bool hasFindOpponentButCDisNotOver;

    /// <summary>
    /// True when the latest FindTarget handed a target to PrepareAttackData; cleared at the start
    /// of every call.
    /// </summary>
    public bool PrepareAttack;





    /// <summary>
    /// Enemies kept by each scan, cleared and refilled on every FindTarget call.
    /// </summary>
    private List<Character> myTargetList_attack1;

    private List<Character> myTargetList_attack2;

    private List<Character> myTargetList_warning;



    /// <summary>
    /// Reused result buffers so the scans allocate nothing; hits beyond the 100 slots are dropped
    /// by CircleCastNonAlloc.
    /// </summary>
    private RaycastHit2D[] raycastHit2DArray_attack1;

    private RaycastHit2D[] raycastHit2DArray_attack2;

    private RaycastHit2D[] raycastHit2DArray_warning;

    /// <summary>
    /// While true, Sense returns false and no decision runs; set by a hold in FindTarget and
    /// cleared by WaitStupidTimeOver after the pause.
    /// </summary>
    private bool justStopRun = false;

    /// <summary>
    /// Sky-type subset of the warning targets. Its nearest member decides which attack slot may
    /// fire and where Decide steers.
    /// </summary>
    private List<Character> mySkyTargetList;

    private Character myMinDistanceSkyTarget;

    private float myMinDistanceSkyTargetDistance;

    private int myMinDistanceSkyTargetInstanceId;


    /// <summary>
    /// Passes through to the base property unchanged.
    /// </summary>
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
    /// Warning flag from the latest FindTarget call.
    /// </summary>
    public bool IsWarning
    {
        get { return warning; }
    }


    public bool WarningRangeHasTarget
    {
        get { return warningRangeHasTarget; }
    }

    /// <summary>
    /// Returns per-life state to start values. The lists must already exist, so Init has to run
    /// first or Clear throws. stupidWaitInvoked is set true so no pause is scheduled until a hold
    /// asks for one. Both attacks become null, which turns off the attack scans and attack choices,
    /// since only Init assigns them here.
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
        mySkyTargetList.Clear();


    }
    /// <summary>
    /// Builds the lists and hit buffers, reads the attack config and picks the attack slots this AI
    /// may use. Slot 0 of the attack list pairs with attackId_1, and slot 1 with attackId_2.
    /// </summary>
    public override void Init(Character character)
    {
        base.Init(character);
        myTargetList_attack1 = new List<Character>();
        myTargetList_attack2 = new List<Character>();
        myTargetList_warning = new List<Character>();
        mySkyTargetList = new List<Character>();
        raycastHit2DArray_attack1 = new RaycastHit2D[100];
        raycastHit2DArray_attack2 = new RaycastHit2D[100];
        raycastHit2DArray_warning = new RaycastHit2D[100];
        attackDataDictionary = StrategyGameData.Instance.attackDataConfig.attackDataDictionary;
        skeleton = transform.Find("Skeleton").gameObject;
        aimPoint = transform.FindDeepChild("AimPoint");

        debugLog = GetComponentInChildren<DebugLog>(true);

        // "-1" as an attack id means the unit has no attack in that slot. A passive attack also
        // leaves the field unset, so FindTarget skips that slot's scan.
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

        // The cast throws InvalidCastException if the unit's attack component is of another type,
        // so this AI only fits units using Attacks_Mx100.
        attacks_Mx100 = (Attacks_Mx100)character.Attacks;
        targetType = character.CharacterData.targetType;

        // Starts with no pause pending, so the first Sense schedules nothing.
        stupidWaitInvoked = true;
    }

    /// <summary>
    /// Invoked by name from Sense after the random pause; ends the hold so Sense can return true
    /// again.
    /// </summary>
    private void WaitStupidTimeOver()
    {
        justStopRun = false;
    }

    /// <summary>
    /// Runs before Decide. It returns false while the unit is just born or holding, and true only
    /// in the GROUND or IDLE_FIGHT state.
    /// </summary>
    public override bool Sense()
    {

        if (character.JustBorn)
        {
            return false;
        }

        // The first Sense after a hold schedules the end of the pause and marks it done, so later
        // calls schedule no more until the next hold.
        if (!stupidWaitInvoked)
        {
            stupidWaitInvoked = true;
            // Example: with StupidTimeMin 0 and StupidTimeMax 1.5, the hold lasts from 0 to 1.5
            // seconds before justStopRun is cleared.
            Invoke("WaitStupidTimeOver", UnityEngine.Random.Range(StupidTimeMin, StupidTimeMax));
        }

        if (justStopRun)
        {
            return false;
        }


       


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
    /// Runs FindTarget, then turns its results into a state and input. A hold returns IDLE_FIGHT
    /// and only turns the unit to face the side found. Otherwise it returns GROUND with the axis
    /// held, moving toward a target or sideways.
    /// </summary>
    public override CharacterState Decide()
    {
        FindTarget();




        // Holding in range: stand and face the recorded side; side 0 leaves facing unchanged.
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
            decideResult = CharacterState.GROUND;

            // The axis is pressed on every walking decision; only its direction changes below.
            character.Input.AxisState = ButtonState.DOWN_OR_HELD;


            // With warning set, the axis points at the nearest sky target if there is one,
            // otherwise at the nearest warning target, normalized to length 1. Without warning the
            // unit walks along x. Example: a target 3 right and 4 up gives axis (0.6, 0.8).
            if (minDistanceCharacterIsInMyLeftOrRight == -1)
            {
                if (warning)
                {
                    if (myMinDistanceSkyTarget != null)
                    {
                        character.Input.Axis = (myMinDistanceSkyTarget.transform.position - character.transform.position).ToVector2().normalized;
                    }
                    else
                    {
                        character.Input.Axis = (minDistanceCharacter_warning.transform.position - character.transform.position).ToVector2().normalized;
                    }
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
                    if (myMinDistanceSkyTarget != null)
                    {
                        character.Input.Axis = (myMinDistanceSkyTarget.transform.position - character.transform.position).ToVector2().normalized;
                    }
                    else
                    {
                        character.Input.Axis = (minDistanceCharacter_warning.transform.position - character.transform.position).ToVector2().normalized;
                    }
                }
                else
                {
                    character.Input.Axis = Vector2.right;
                }
                character.SwitchDirection(1);
            }
            else
            {
                // Opponent units head for PlayerBase and player units for EnemyBase. Standing at
                // exactly the base's x counts as being left of it, so the unit turns right.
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


    public override void OnGameWin(object sender, System.EventArgs e)
    {
        base.OnGameWin(sender, e);
    }

    public override void OnGameFail(object sender, System.EventArgs e)
    {
        base.OnGameFail(sender, e);
    }

    /// <summary>
    /// Rescans the surroundings and sets every field Decide reads. Order: both attack scans, the
    /// nearest target of each, the warning scan and side, then the sky override, the attack choice
    /// and the hold check. Several steps return early and skip the rest, including the debug
    /// refresh.
    /// </summary>
    private void FindTarget()
    {
        //重置上次的数据
        minDistanceCharacter_attack1 = null;
        minDistanceCharacter_attack2 = null;
        minDistanceCharacter_warning = null;
        myMinDistanceSkyTarget = null;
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
        mySkyTargetList.Clear();

        opponentTeamList = CharacterLoader.Instance.OpponentTeamList;
        playerTeamList = CharacterLoader.Instance.PlayerTeamList;

        //# attack1
        if (!character.CharacterData.attackId_1.Equals("-1") && attack1 != null)
        {
            // A zero direction and zero distance make this a circle overlap at the unit's
            // position, with the attack range as radius.
            hitCount_attack1 = Physics2D.CircleCastNonAlloc(new Vector2(transform.position.x, transform.position.y), character.CharacterData.attackDistance_1, Vector2.zero, raycastHit2DArray_attack1, 0f);

            if (hitCount_attack1 > 0)
            {
                for (int i = 0; i < hitCount_attack1; i++)
                {
                    hitCharacter = raycastHit2DArray_attack1[i].GetCharacter();
                    if (hitCharacter == null)
                    {
                        continue;
                    }
                    // The same-team test also drops the unit itself.
                    if (hitCharacter.TeamType == character.TeamType)
                    {
                        continue;
                    }

                    // Each hit is kept at most once. A Ground or Base hit accepted by the ground
                    // flag continues, and the sky and building checks are exclusive through else,
                    // so a Base matching both the ground and building flags is not added twice.
                    if ((attack1.attackData.targetType & AttackTargetType.ToGround) != 0)
                    {
                        if(hitCharacter.CharacterData.selfType== CharacterType.Ground || hitCharacter.CharacterData.selfType == CharacterType.Base)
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
                        if(hitCharacter.CharacterData.selfType== CharacterType.Building || hitCharacter.CharacterData.selfType == CharacterType.Base)
                        {
                            myTargetList_attack1.Add(hitCharacter);
                        }
                    }
                }
            }
        }

        //# attack2
        if (!character.CharacterData.attackId_2.Equals("-1") && attack2 != null)
        {
            // Same scan for attack 2, with its own range and flags.
            hitCount_attack2 = Physics2D.CircleCastNonAlloc(new Vector2(transform.position.x, transform.position.y), character.CharacterData.attackDistance_2, Vector2.zero, raycastHit2DArray_attack2, 0f);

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

                    if ((attack2.attackData.targetType & AttackTargetType.ToGround) != 0)
                    {
                        if(hitCharacter.CharacterData.selfType == CharacterType.Ground || hitCharacter.CharacterData.selfType == CharacterType.Base)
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
                        if(hitCharacter.CharacterData.selfType == CharacterType.Building || hitCharacter.CharacterData.selfType == CharacterType.Base)
                        {
                            myTargetList_attack2.Add(hitCharacter);
                        }
                    }
                }
            }
        }


        // Nearest attack 1 target: seeded with element 0, then a strict less-than keeps the
        // earliest of equal distances. Example: front-to-front 5 and front-to-back 10 gives
        // distance 5.
        if (myTargetList_attack1.Count > 0)
        {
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

        // Same nearest-target pick for attack 2.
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

        //# Warning
        hitCount_warning = Physics2D.CircleCastNonAlloc(new Vector2(transform.position.x, transform.position.y), character.CharacterData.warningDistance, Vector2.zero, raycastHit2DArray_warning, 0f);

        if (hitCount_warning > 0)
        {
            for (int i = 0; i < hitCount_warning; i++)
            {
                hitCharacter = raycastHit2DArray_warning[i].GetCharacter();
                if (hitCharacter == null)
                {
                    continue;
                }

                // Self is skipped here; the team check below would also drop it.
                if (hitCharacter == character)
                {
                    continue;
                }

                if (hitCharacter.TeamType == character.TeamType)
                {
                    continue;
                }

                if ((targetType & AttackTargetType.ToGround) != 0)
                {
                    if(hitCharacter.CharacterData.selfType == CharacterType.Ground || hitCharacter.CharacterData.selfType == CharacterType.Base)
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
                    if(hitCharacter.CharacterData.selfType==CharacterType.Building || hitCharacter.CharacterData.selfType == CharacterType.Base)
                    {
                        myTargetList_warning.Add(raycastHit2DArray_warning[i].GetCharacter());
                    }
                }
            }

            if (myTargetList_warning.Count > 0)
            {
                warning = true;
            }

            // Sky-type warning targets are collected; if any exist, the nearest of them takes
            // priority over the overall nearest for facing and steering.
            for(int i = 0; i < myTargetList_warning.Count; i++)
            {
                if (myTargetList_warning[i].CharacterData.selfType == CharacterType.Sky)
                {
                    mySkyTargetList.Add(myTargetList_warning[i]);
                }
            }

            if (mySkyTargetList.Count > 0)
            {
                myMinDistanceSkyTargetDistance = Mathf.Min((character.FrontPoint - mySkyTargetList[0].FrontPoint).magnitude, (character.FrontPoint - mySkyTargetList[0].BackPoint).magnitude);
                myMinDistanceSkyTarget = mySkyTargetList[0];
                for(int i = 0; i < mySkyTargetList.Count; i++)
                {
                    distanceCache = Mathf.Min((character.FrontPoint - mySkyTargetList[i].FrontPoint).magnitude, (character.FrontPoint - mySkyTargetList[i].BackPoint).magnitude);
                    if (distanceCache < myMinDistanceSkyTargetDistance)
                    {
                        myMinDistanceSkyTargetDistance = distanceCache;
                        myMinDistanceSkyTarget = mySkyTargetList[i];
                    }
                }
            }

            // A sky target sets the side and facing. The general nearest warning target is then
            // not computed, so minDistanceCharacter_warning stays null on this path.
            if (myMinDistanceSkyTarget != null)
            {
                SwitchDirection(myMinDistanceSkyTarget);
                if (myMinDistanceSkyTarget.transform.position.x > character.transform.position.x)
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
                // With no kept enemy the side becomes 0 and FindTarget returns, which skips the
                // attack choice and hold check even if an attack scan found targets.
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

                // Equal x counts as left.
                if (minDistanceCharacter_warning.transform.position.x > character.transform.position.x)
                {
                    minDistanceCharacterIsInMyLeftOrRight = 1;
                }
                else
                {
                    minDistanceCharacterIsInMyLeftOrRight = -1;
                }
            }

        }
        else
        {


            // No hit at all in warning range: the team's default side is used, right for Player
            // and left for Opponent; any other team keeps the previous side.
            if (character.TeamType == TeamType.Player)
            {
                minDistanceCharacterIsInMyLeftOrRight = 1;
            }
            if (character.TeamType == TeamType.Opponent)
            {
                 minDistanceCharacterIsInMyLeftOrRight = -1;
            }

        }

        // When attack 1 has no target in its range but a sky enemy is in warning range, the unit
        // faces the last sky target in list order and returns, so nothing is prepared and no hold
        // starts. Decide then walks toward the nearest sky target, because warning is set.
        bool hasSkyWarningTarget = false;
        if (minDistanceCharacter_attack1 == null)
        {
            for (int i = 0; i < myTargetList_warning.Count; i++)
            {
                if (myTargetList_warning[i].CharacterData.selfType == CharacterType.Sky)
                {
                    hasSkyWarningTarget = true;
                    minDistanceCharacter_warning = myTargetList_warning[i];
                }
            }
            if (hasSkyWarningTarget)
            {
                SwitchDirection(minDistanceCharacter_warning);
                return;

            }
        }
        

        // Attack 1 is prepared only when a sky enemy is in warning range, attack 1 has some target
        // in its own range and CurrentCD is at most 0. The target handed over is the nearest sky
        // enemy. Attack 2 is prepared only when no sky enemy is in warning range.
        if (attack1 != null && minDistanceCharacter_attack1 != null && attack1.CurrentCD <= 0 && myMinDistanceSkyTarget != null)
        {
                attacks_Mx100.PrepareAttackData(myMinDistanceSkyTarget, 0);
                PrepareAttack = true;
                SwitchDirection(myMinDistanceSkyTarget);
                RefreshDebugLog(0);
                return;
        }
        else if (attack2 != null && minDistanceCharacter_attack2 != null && attack2.CurrentCD <= 0 && myMinDistanceSkyTarget == null)
        {
                attacks_Mx100.PrepareAttackData(minDistanceCharacter_attack2, 1);
                PrepareAttack = true;
                SwitchDirection(minDistanceCharacter_attack2);
                RefreshDebugLog(1);
                return;
        }

        // Hold check: if a target sits inside an attack range but nothing was prepared, the unit
        // stands still and the random pause starts. A negative range makes the check use only the
        // other slot's range.
        float tDistance = -1f;

        if(character.CharacterData.attackDistance_1 < 0)
        {
            tDistance = character.CharacterData.attackDistance_2;
            if (tDistance > minDistance_attack2)
            {
                hasFindOpponentButCDisNotOver = true;

                // justStopRun makes Sense return false, and clearing stupidWaitInvoked lets the
                // next Sense schedule the end of the pause.
                justStopRun = true;
                stupidWaitInvoked = false;
                return;
            }
        }
        if (character.CharacterData.attackDistance_2 < 0)
        {
            tDistance = character.CharacterData.attackDistance_1;
            if (tDistance > minDistance_attack1)
            {
                hasFindOpponentButCDisNotOver = true;

                justStopRun = true;
                stupidWaitInvoked = false;
                return;
            }
        }
        // With both ranges positive, the larger is compared with both nearest distances. Example:
        // ranges 3 and 5, an attack 1 target at 4 and none for attack 2: 5 > 4 holds, while 5 >
        // float.MaxValue is false. If one range is 0 and the other is not negative, no check
        // applies.
        if (character.CharacterData.attackDistance_1 > 0 && character.CharacterData.attackDistance_2 > 0)
        {
            tDistance = Mathf.Max(character.CharacterData.attackDistance_1, character.CharacterData.attackDistance_2);
            if (tDistance > minDistance_attack1 || tDistance > minDistance_attack2)
            {
                hasFindOpponentButCDisNotOver = true;

                justStopRun = true;
                stupidWaitInvoked = false;
                return;
            }

        }


        // Reached only when nothing was prepared and no hold started; -1 records that no slot was
        // chosen.
        RefreshDebugLog(-1);
    }

    /// <summary>
    /// Records the target's side and turns the unit to face it; equal x counts as left.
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
    /// Copies the scan counts, nearest attack targets and chosen slot (0, 1 or -1) into the debug
    /// component.
    /// </summary>
    private void RefreshDebugLog(int skillIndex)
    {
        debugLog.warningNum = myTargetList_warning.Count;

        debugLog.attack1Num = myTargetList_attack1.Count;

        debugLog.attack2Num = myTargetList_attack2.Count;

        debugLog.MinDistanceCharacter1 = minDistanceCharacter_attack1;

        debugLog.MinDistanceCharacter2 = minDistanceCharacter_attack2;

        debugLog.SkillIndex = skillIndex;
    }



}
