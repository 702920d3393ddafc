/*
 * Runs one pooled battle unit. Initialize binds its team, data and stats on each spawn; the first
 * call also runs InitOnlyOnce, which caches child objects and scene settings, and InitMovement,
 * which picks the controlling Movement from the starting CharacterState. Each frame, Update lets
 * the AI rewrite State, and DoUpdate then resolves ground and side contacts, hands control to the
 * Movement matching State (attacks are tried first), runs it and publishes its animation state.
 * Scale and draw order then follow the character's height. All movement here goes through
 * Translate, which clamps to the ground or sky band, applies SlowDownRate and keeps the unit
 * inside the scene edges.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using Spine.Unity;
using ZendaRa.StrategyGameKit;


namespace ZendaRa.StrategyGameKit
{
    /// <summary>
    /// Pooled object reused across lives: Initialize runs on every spawn, while InitOnlyOnce and
    /// the first binding of movement slots happen only on the first, guarded by hasInitOnce.
    /// </summary>
    public class Character : PoolObject, IMob, IStrategy, IWiardGame
    {
        #region vars

        // protected vars
        protected BaseInput input;

        [Header("Interactions")]
        public bool continueMovementOnFall;
        /// <summary>
        /// When true, InitMovement collects the transforms of every child Collider2D, and the
        /// parameterless SwitchDirection mirrors them.
        /// </summary>
        public bool switchCollidersOnDirectionChange;

        [Space(10), Header("Collisions")]
        public LayerMask geometryLayerMask;
        // This is the layermask that will be used for detecting collisions with other characters
        public LayerMask sideLayerMask;
        /// <summary>
        /// Copied into currentFacingDirection by InitMovement on every spawn; 0 makes
        /// LastFacedDirection report 1.
        /// </summary>
        [Range(-1, 1)]
        public int startFacingDirection = 1;
        // the animation state that will play if no other is set
        public AnimationState defaultAnimationState;
        public LayerMask currLayerMask;

        /// <summary>
        /// Lowest allowed Velocity.y. AddVelocity, SetVelocityY and ApplyGravity raise anything
        /// below it back to it, so with -15 the vertical velocity never drops under -15.
        /// </summary>
        [HideInInspector]
        public float terminalVelocity = -15;
        /// <summary>
        /// Added to Velocity.y on each ApplyGravity call, scaled by TimeManager.FrameTime; the
        /// Gravity property also returns it.
        /// </summary>
        [HideInInspector]
        public float customGravity = -15;
        /// <summary>
        /// Gates creation of the foot cast in InitMovement and the DoFeetCollisions step in
        /// DoUpdate; when false, footCollider stays null.
        /// </summary>
        [HideInInspector]
        public bool characterCanFall;
        [HideInInspector]
        public float feetHeight;
        /// <summary>
        /// Serves twice: as the foot cast's look-ahead, and as the greatest hit distance
        /// ApplyFeetCollisions still counts as grounded.
        /// </summary>
        [HideInInspector]
        public float groundedLookAhead;
        [HideInInspector]
        public float feetWidth;
        /// <summary>
        /// Gates creation of the two side casts and the ApplySideCollisions step in DoUpdate.
        /// </summary>
        [HideInInspector]
        public bool detectSideCollisions;
        /// <summary>
        /// Vertical offset for the side casts and RightSidesPosition.
        /// </summary>
        [HideInInspector]
        public float sideHeight;
        /// <summary>
        /// Horizontal extent of the right side cast; the left cast uses its negative.
        /// </summary>
        [HideInInspector]
        public float sideWidth;
        /// <summary>
        /// Fetched from this object in InitOnlyOnce; when null, Update skips deciding and State
        /// changes only through other callers.
        /// </summary>
        [HideInInspector]
        public AI ai;

        /// <summary>
        /// Cached in InitMovement. Translate moves through it, so Translate needs Initialize to
        /// have run.
        /// </summary>
        protected Transform myTransform;

        protected AnimationState animationState;

        protected string overrideState;
        /// <summary>
        /// A single args object created in InitMovement and updated in place before each event, so
        /// a handler that keeps it will see later changes.
        /// </summary>
        protected AnimationEventArgs animationEventArgs;
        protected DamageInfoEventArgs damageEventArgs;
        /// <summary>
        /// Sign of facing: +1 right, -1 left. ChangeScale reads it every frame to mirror the
        /// skeleton.
        /// </summary>
        protected int currentFacingDirection;
        /// <summary>
        /// Filled only when switchCollidersOnDirectionChange is set.
        /// </summary>
        protected Transform[] collidersForSwitching;
        /// <summary>
        /// Built only when characterCanFall is set; ApplyFeetCollisions reads it without a null
        /// check.
        /// </summary>
        protected NoAllocationSmartcast footCollider;
        protected NoAllocationSmartcast rightSideCollider;
        protected NoAllocationSmartcast leftSideCollider;
        protected bool grounded;
        protected Character currentTarget;

        /// <summary>
        /// Copied from the active movement each frame.
        /// </summary>
        protected int animationPriority;
        // vars to store different mobs movements, must all inherit the Movement class
        protected Movement deathMovement;
        protected GroundMovement groundMovement;
        protected Movement airMovement;
        protected DamageMovement damageMovement;
        protected BlastUpMovement blastUpMovement;
        protected DodgeMovement dodgeMovement;
        protected IdleMovement idleMovement;
        protected Freezemovement freezemovement;
        protected DizzyMovement dizzyMovement;
        /// <summary>
        /// activeMovement is the one whose DoMove runs each frame. activeAttack is non-null while
        /// an attack holds control; that blocks any new attack until FinishedAttack clears it.
        /// </summary>
        protected Movement activeMovement, activeAttack;
        /// <summary>
        /// All Movement components under this object, read again on every InitMovement.
        /// </summary>
        protected Movement[] movements;
        protected Attacks attacks;

        /// <summary>
        /// Distance left in a push started by PushCharacter. DoUpdate calls DoPush while it is
        /// positive, and a hit on a checked side sets it to 0.
        /// </summary>
        float pushDistance;
        float pushSpeed;

        int currentWeaponCount;
        int maxWeaponCount;

        int maxMoveDistance;
        int currentMoveDistance;

        /// <summary>
        /// Set at the very end of the first Initialize; it gates InitOnlyOnce and the Reset calls
        /// on movements and AI during reuse.
        /// </summary>
        bool hasInitOnce;

        protected bool Active = true;

        #endregion

        #region RaycastVars

        /// <summary>
        /// Look-ahead used by both side casts.
        /// </summary>
        protected const float DefaultSideLookAhead = 0.05f;


        #endregion

        #region Properties

        public BaseInput Input
        {
            get { return input; }
        }

        public DamageMovement DamageMovement
        {
            get { return damageMovement; }
        }
        public BlastUpMovement BlastUpMovement
        {
            get { return blastUpMovement; }
        }


        public DodgeMovement DodgeMovement
        {
            get { return dodgeMovement; }
        }

        public IdleMovement IdleMovement
        {
            get { return idleMovement; }
        }

        public Freezemovement Freezemovement
        {
            get { return freezemovement; }
        }

        public DizzyMovement DizzyMovement
        {
            get { return dizzyMovement; }
        }



        public Movement ActiveAttack
        {
            get { return activeAttack; }
            set { activeAttack = value; }
        }

        public Attacks Attacks
        {
            get { return attacks; }
            set { attacks = value; }
        }

        public int CurrentWeaponCount
        {
            get { return currentWeaponCount; }
        }
        public int MaxWeaponCount
        {
            get { return maxWeaponCount; }
        }



        public int MaxMoveDistance
        {
            get { return maxMoveDistance; }
        }

        public int CurrentMoveDistance
        {
            get { return currentMoveDistance; }
        }

        public virtual int ContinueShootCount { get; private set; }

        /// <summary>
        /// Fetched again from the Shadow child on each Initialize, and hidden for Sky characters.
        /// </summary>
        public SpriteRenderer Shadow;
        /// <summary>
        /// Optional BloodPanel on this object; Blood and Initialize update it when present.
        /// </summary>
        BloodPanel bloodPanel;
        public virtual float MaxBlood { get; set; }
        protected float blood;
        /// <summary>
        /// Setting Blood passes the new value and MaxBlood to the BloodPanel when there is one. The
        /// value is stored as given, with no clamp to 0 or MaxBlood.
        /// </summary>
        public virtual float Blood
        {
            get { return blood; }
            set
            {
                blood = value;
                if (bloodPanel != null)
                {
                    bloodPanel.ChangeBlood(blood, MaxBlood);
                }

            }
        }


        /// <summary>
        /// Anchor transforms found by name at any depth in InitOnlyOnce. RefreshPoint copies their
        /// world positions into the matching Vector3 properties each frame.
        /// </summary>
        Transform aimPoint;
        Transform frontPoint;
        Transform backPoint;

        Transform attackBasePoint;
        /// <summary>
        /// Parent for the drop effects; when it is missing, no drop effect is shown.
        /// </summary>
        Transform diamondPoint;

        /// <summary>
        /// On each Initialize, its first child, if there is one, is hidden.
        /// </summary>
        public Transform CrazyPoint;

        /// <summary>
        /// Created from Resources the first time it is needed and then only toggled, so a reused
        /// instance keeps it.
        /// </summary>
        public GameObject DiamondAnim;
        public GameObject GoldAnim;

        /// <summary>
        /// bloodBar and bloodUp get the bloodSprites entries 0 and 1 for an Opponent, and entries 2
        /// and 3 for any other team.
        /// </summary>
        Transform bloodBar;

        Transform bloodUp;

        Transform shadowTransform;

        #endregion

        #region Events

        // Animation class will subscribe to this event to determine what animation to play
        public event System.EventHandler<AnimationEventArgs> ChangeAnimationState;
        /// <summary>
        /// Raised with null args by OnSwitchDirection, which both SwitchDirection overloads call
        /// after they change direction.
        /// </summary>
        public event System.EventHandler<System.EventArgs> SwitchFaceDireciton;
        public event System.EventHandler<System.EventArgs> DamagedEvent;
        /// <summary>
        /// Raised by Kill after the AI has been told.
        /// </summary>
        public event System.EventHandler<System.EventArgs> DeadEvent;

        public event System.EventHandler<System.EventArgs> FireEvent;
        public event System.EventHandler<System.EventArgs> MoveDistanceEvent;
        #region EventCall

        /// <summary>
        /// Raises the event again with the last args unchanged, so listeners can replay the current
        /// state.
        /// </summary>
        public virtual void OnChangeAnimationState()
        {
            if (ChangeAnimationState != null)
                ChangeAnimationState(this, animationEventArgs);
        }

        public virtual void OnSwitchDirection()
        {
            if (SwitchFaceDireciton != null)
                SwitchFaceDireciton(this, null);
        }

        /// <summary>
        /// Called by the AnimationState setter before the field changes, so the args carry both the
        /// new state and the one being left.
        /// </summary>
        protected virtual void OnChangeAnimationState(AnimationState state, AnimationState previousState)
        {
            if (ChangeAnimationState != null)
            {
                animationEventArgs.UpdateAnimationEventArgs(state, previousState);
                ChangeAnimationState(this, animationEventArgs);
            }
        }

        #endregion


        #endregion

        #region IStrategy

        public virtual Transform Transform { get { return myTransform; } }


        public virtual int FacingDirection { get { return currentFacingDirection; } }


        /// <summary>
        /// Assigning the current value does nothing. A new value raises ChangeAnimationState first
        /// and stores it afterwards, so a listener that reads AnimationState during the event still
        /// sees the old state.
        /// </summary>
        public virtual AnimationState AnimationState
        {
            get { return animationState; }
            set
            {

                if (value != animationState)
                {
                    OnChangeAnimationState(value, animationState);

                    animationState = value;
                }
            }
        }




        /// <summary>
        /// Within this class only the Y part moves the character, through ApplyGravity; side hits
        /// zero the X part when moving into a wall.
        /// </summary>
        public virtual Vector2 Velocity { get; set; }

        public virtual Vector2 PreviousVelocity { get; set; }

        /// <summary>
        /// Requested state, written by the AI, Initialize and helpers such as FinishBlastUp.
        /// TransitionMovementControl hands control to the movement whose characterState matches it.
        /// </summary>
        public virtual CharacterState State { get; set; }

        /// <summary>
        /// Reads 1 while the direction is 0. The setter writes the field directly, without flipping
        /// the skeleton or raising SwitchFaceDireciton.
        /// </summary>
        public virtual int LastFacedDirection
        {
            get { return currentFacingDirection != 0 ? currentFacingDirection : 1; }
            set { currentFacingDirection = value; }
        }

        /// <summary>
        /// Point sideWidth ahead in the facing direction and sideHeight up. For example, facing -1
        /// with sideWidth 0.3 and sideHeight 0.5 gives position + (-0.3, 0.5, 0).
        /// </summary>
        public virtual Vector3 RightSidesPosition
        {
            get
            {
                return transform.position + new Vector3(
                LastFacedDirection * sideWidth,
                    sideHeight, 0f);
            }
        }

        public virtual bool Grounded
        {
            get { return grounded; }
            set
            {
                grounded = value;
            }
        }

        /// <summary>
        /// Layer of the ground found by the last ApplyFeetCollisions, or -1 when not grounded.
        /// </summary>
        public virtual int GroundLayer { get; protected set; }

        public virtual float Gravity { get { return customGravity; } }

        public virtual Movement CurrentMovement { get { return activeMovement; } }



        public virtual float Friction { get; set; }

        /// <summary>
        /// Null when there is no current target.
        /// </summary>
        public virtual Transform CurrentTargetTransform
        {
            get
            {
                if (currentTarget == null)
                    return null;

                return currentTarget.transform;
            }
        }

        public virtual Character CurrentTarget
        {
            get { return currentTarget; }
        }
        #endregion

        #region IWiardGame

        public virtual string CharacterId { get; set; }

        public virtual TeamType TeamType { get; set; }

        public virtual float DefenceValue { get; set; }

        public virtual float AttackValue { get; set; }

        public virtual CharacterData CharacterData { get; set; }

        public virtual AnimationBridge AnimationBridge { get; set; }

        public virtual int SortingOrder { get; set; }

        #endregion







        void Start()
        {

        }


        void OnEnable()
        {

        }

        void OnDisable()
        {
        }



        /// <summary>
        /// The AI decides again when its timer elapses. Otherwise it decides only if Sense reports
        /// something, and Sense is not called on frames when the timer fired. DoUpdate runs either
        /// way.
        /// </summary>
        void Update()
        {
            if (ai != null)
            {
                if (ai.UpdateTimer())
                {
                    State = ai.Decide();
                }

                else if (ai.Sense())
                {
                    State = ai.Decide();
                }
            }


            DoUpdate();

        }

        #region Property
        /// <summary>
        /// Cleared by Initialize and set by OnDead.
        /// </summary>
        public virtual bool IsDead { get; set; }

        /// <summary>
        /// 角色身上的BUFF列表
        /// </summary>
        public virtual List<Buff> BuffList { get; set; }

        /// <summary>
        /// 角色是否是基地
        /// </summary>
        public virtual bool IsBase { get; set; }

        /// <summary>
        /// 占兵力
        /// </summary>
        public virtual int MpProvide { get; set; }

        /// <summary>
        /// 出生位置
        /// </summary>
        public virtual Vector3 BornPosition { get; set; }

        /// <summary>
        /// Must be set before Initialize. When true, the unit gets its stats from the profile's
        /// weapon and equipment, its blood bar is not switched on, auto-attacks do not fire, and
        /// scale and sorting updates are skipped.
        /// </summary>
        public virtual bool IsLeaderPlayer { get; set; }

        /// <summary>
        /// NPC数据（只有敌人，我方雇佣兵会携带此数据）
        /// </summary>
        public virtual NPCData NPCData { get; set; }

        /// <summary>
        /// 横向射击定位点
        /// </summary>
        public virtual Vector3 AimPoint { get; set; }

        /// <summary>
        /// 前方某个回调点
        /// </summary>
        public virtual Vector3 FrontPoint { get; set; }

        /// <summary>
        /// 后方某个回调点
        /// </summary>
        public virtual Vector3 BackPoint { get; set; }

        /// <summary>
        ///   攻击基本点
        /// </summary>
        public virtual Vector3 AttackBasePoint { get; set; }

        /// <summary>
        /// Every SkeletonAnimation under the Skeleton child, cached once in InitOnlyOnce.
        /// </summary>
        public virtual SkeletonAnimation[] SkeletonAnimation { get; set; }

        /// <summary>
        /// NPC的AI ID
        /// </summary>
        public virtual string AIID { get; set; }

        /// <summary>
        /// 是否忽略敌方基地（用户生成的地方部队）
        /// </summary>
        public virtual bool IgnoreBase { get; set; }
        /// <summary>
        /// 速度（方向+大小）
        /// </summary>
        public virtual Vector2 CurrentVelocity { get; set; }
        /// <summary>
        /// 骨骼节点
        /// </summary>
        public virtual Transform Skeleton { get; set; }

        /// <summary>
        /// 碰撞盒
        /// </summary>
        public virtual Collider2D Collider2D { get; set; }

        /// <summary>
        /// Taken from the Collider child; Initialize calls its Init on every spawn.
        /// </summary>
        public virtual CharacterHurtBox CharacterHurtBox { get; set; }

        /// <summary>
        /// 掉落包ID
        /// </summary>
        public virtual string DropPackId { get; set; }

        /// <summary>
        /// 掉落机率
        /// </summary>
        public virtual float DropPackChance { get; set; }

        /// <summary>
        /// Mesh renderers under Skeleton, moved to the Character sorting layer once.
        /// ChangeSortingOrder sets their order by array index.
        /// </summary>
        public virtual MeshRenderer[] SkeletonMesRender { get; set; }

        /// <summary>
        /// UI界面
        /// </summary>
        public virtual Canvas Canvas { get; set; }
        /// <summary>
        /// ColliderController脚本对象
        /// </summary>
        public virtual ColliderController ColliderController { get; set; }
        /// <summary>
        /// 腰部旋转脚本
        /// </summary>
        public WaistRotator WaistRotator { get; set; }
        #endregion


        public int InstanceId { get; set; }

        public CharacterState LastState { get; set; }
        /// <summary>
        /// Rolled in Initialize for Endless NPCs; OnDead hands it to DropPackManager when an
        /// opponent dies.
        /// </summary>
        public DropItem DropItem { get; set; }

        /// <summary>
        /// Fraction taken off every Translate step: 0 moves at full speed, 0.25 moves 75 percent
        /// and 1 stops all movement. Initialize sets it back to 0.
        /// </summary>
        public float SlowDownRate { get; set; }

        /// <summary>
        /// Y position recorded by StartBlastUp.
        /// </summary>
        public float BlastUp_baseY;

        /// <summary>
        /// True for 0.1 seconds after Initialize, until the invoked JustBornEnd clears it.
        /// </summary>
        public bool JustBorn { get; set; }


        /// <summary>
        /// 左边触发边缘
        /// </summary>
        float edge_leftX;
        /// <summary>
        /// 右边触发边缘
        /// </summary>
        float edge_rightX;
        /// <summary>
        /// 上边触发边缘
        /// </summary>
        float edge_topY;

        /// <summary>
        /// Optional. EdgeDetection tells it which side edge was hit.
        /// </summary>
        DeadWallTrigger deadWalltrigger;

        public SpriteRenderer FrezzeSprite;
        public ParticleSystemRenderer DizzyParticle;
        /// <summary>
        /// Added only in Endless mode, during the first init. Initialize enables it for Player
        /// units and disables it for others.
        /// </summary>
        DeadLine deadLine;

        #region Private Function

        /// <summary>
        /// One-time setup for a pooled instance. It finds children by fixed names and paths, so a
        /// missing Canvas, Skeleton, Collider or Points child throws a NullReferenceException when
        /// its component is read. It reads CharacterData.selfType, which Initialize assigns
        /// beforehand. Game mode, Y bands, scene edges and sorting ranges are read only here, so a
        /// reused instance keeps the values from its first spawn.
        /// </summary>
        void InitOnlyOnce()
        {
            input = GetComponent<BaseInput>();
            // if no input device assume that its the base character class
            if (input == null)
            {
                // use main base input class
                input = FindObjectOfType<BaseInput>();

            }

            ai = GetComponent<AI>();

            Canvas = transform.Find("Canvas").GetComponent<Canvas>();

            Skeleton = transform.Find("Skeleton");

            SkeletonAnimation = Skeleton.GetComponentsInChildren<SkeletonAnimation>();

            SkeletonMesRender = Skeleton.GetComponentsInChildren<MeshRenderer>();

            for (int i = 0; i < SkeletonMesRender.Length; i++)
            {
                SkeletonMesRender[i].sortingLayerName = "Character";
            }
            FrezzeSprite = transform.Find("Points/FreezePoint/Sprite").GetComponent<SpriteRenderer>();
            DizzyParticle = transform.Find("Points/DizzyPoint/xuanyun").GetComponent<ParticleSystemRenderer>();
            // Both status effects start hidden.
            FrezzeSprite.gameObject.SetActive(false);
            DizzyParticle.gameObject.SetActive(false);

            Collider2D = transform.Find("Collider").GetComponent<Collider2D>();
            // The body collider is forced to be solid rather than a trigger.
            Collider2D.isTrigger = false;

            aimPoint = transform.FindDeepChild("AimPoint");
            frontPoint = transform.FindDeepChild("FrontPoint");
            backPoint = transform.FindDeepChild("BackPoint");
            attackBasePoint = transform.FindDeepChild("AttackBasePoint");
            diamondPoint = transform.FindDeepChild("DiamondPoint");
            CrazyPoint = transform.FindDeepChild("CrazyPoint");


            CharacterHurtBox = transform.Find("Collider").GetComponent<CharacterHurtBox>();

            deadWalltrigger = GetComponent<DeadWallTrigger>();

            WaistRotator = GetComponentInChildren<WaistRotator>();

            bloodPanel = GetComponent<BloodPanel>();
            bloodBar = transform.Find("Canvas/blooddown");
            bloodUp = transform.Find("Canvas/blooddown/bloodup");


            if (WaistRotator != null)
            {
                WaistRotator.Init(this);
            }

            ColliderController = transform.Find("Collider").GetComponent<ColliderController>();
            // Unlike WaistRotator, ColliderController is required; it is initialized without a
            // null check.
            ColliderController.Init(this);

            BuffList = new List<Buff>();

            shadowTransform = transform.FindDeepChild("Shadow");





            // Added once here; Initialize later enables or disables it on each spawn.
            if (StrategyGameData.Instance.currentGameMode == GameMode.Endless)
            {
                deadLine = gameObject.AddComponent<DeadLine>();
            }

            // Ground-like types scale over the ground band and Sky over the sky band. scaleDelta
            // is 1 minus a global config value, so that value is the scale reached at the top of
            // the band.
            if (this.CharacterData.selfType == CharacterType.Ground ||
                this.CharacterData.selfType == CharacterType.Building ||
                this.CharacterData.selfType == CharacterType.None ||
                this.CharacterData.selfType == CharacterType.Base)
            {
                YDistance_Total = CharacterLoader.Instance.GROUND_Y_MAX - CharacterLoader.Instance.GROUND_Y_MIN;
                scaleDelta = 1 - StrategyGameData.Instance.globalDataConfig.globalDataDictionary["106"].value;

            }
            if (this.CharacterData.selfType == CharacterType.Sky)
            {
                YDistance_Total = CharacterLoader.Instance.SKY_Y_MAX - CharacterLoader.Instance.SKY_Y_MIN;
                scaleDelta = 1 - StrategyGameData.Instance.globalDataConfig.globalDataDictionary["107"].value;
            }
            // Story mode takes its edge limits from PointConfig entry 0; every other mode takes
            // them from entry 1.
            if (StrategyGameData.Instance.currentGameMode == GameMode.Story)
            {
                edge_leftX = FightSceneManager.Instance.PointConfig[0].MoveRange_X_Min;
                edge_rightX = FightSceneManager.Instance.PointConfig[0].MoveRange_X_Max;
                edge_topY = FightSceneManager.Instance.PointConfig[0].FlyRange_Y_Max;
            }
            else
            {
                edge_leftX = FightSceneManager.Instance.PointConfig[1].MoveRange_X_Min;
                edge_rightX = FightSceneManager.Instance.PointConfig[1].MoveRange_X_Max;
                edge_topY = FightSceneManager.Instance.PointConfig[1].FlyRange_Y_Max;
            }

            // Band limits and sorting ranges are copied here for ChangeSortingOrder.
            groundYMax = CharacterLoader.Instance.GROUND_Y_MAX;
            groundYMin = CharacterLoader.Instance.GROUND_Y_MIN;
            skyYMax = CharacterLoader.Instance.SKY_Y_MAX;
            skyYMin = CharacterLoader.Instance.SKY_Y_MIN;
            GroundSortingOrderMax = CharacterLoader.Instance.GroundSortingOrderMax;
            GroundSortingOrderMin = CharacterLoader.Instance.GroundSortingOrderMin;
            SkySortingOrderMax = CharacterLoader.Instance.SkySortingOrderMax;
            SkySortingOrderMin = CharacterLoader.Instance.SkySortingOrderMin;
        }


        /// <summary>
        /// Called on every spawn or reuse, and the order matters. Team and data are set before
        /// InitOnlyOnce reads them, stats are computed before Blood is filled to MaxBlood, buffs
        /// are cleared and movements set up before the AI is initialized, and scale and sorting
        /// come last. IsLeaderPlayer and IsBase are only read here, so they must already be set.
        /// </summary>
        public virtual void Initialize(TeamType teamType, CharacterData characterData, CharacterState state, NPCData npcData)
        {

            this.TeamType = teamType;
            this.CharacterData = characterData;



            this.NPCData = npcData;

            JustBorn = true;
            IsDead = false;
            // The string must match the JustBornEnd method name; Invoke calls it after 0.1
            // seconds.
            Invoke("JustBornEnd", 0.1f);
            if (!hasInitOnce)
            {
                InitOnlyOnce();
            }

            // The leader player's bar is never switched on here. Other units get opponent or
            // own-team sprites.
            if (bloodBar != null && !IsLeaderPlayer)
            {
                bloodBar.gameObject.SetActive(true);

                if (this.TeamType == TeamType.Opponent)
                {
                    bloodBar.GetComponent<UnityEngine.UI.Image>().sprite = WiardGameData.Instance.UISpriteArray.bloodSprites[0];
                    bloodUp.GetComponent<UnityEngine.UI.Image>().sprite = WiardGameData.Instance.UISpriteArray.bloodSprites[1];
                }
                else
                {
                    bloodBar.GetComponent<UnityEngine.UI.Image>().sprite = WiardGameData.Instance.UISpriteArray.bloodSprites[2];
                    bloodUp.GetComponent<UnityEngine.UI.Image>().sprite = WiardGameData.Instance.UISpriteArray.bloodSprites[3];
                }
            }
            transform.Find("Canvas/BloodText").GetComponent<HUDText>().DestroyAll();

            if (StrategyGameData.Instance.currentGameMode == GameMode.Endless)
            {
                // Only units with NPC data roll a drop. The effect at diamondPoint matches the
                // cash type and the other effect is hidden; with no drop, both are hidden.
                if (npcData != null)
                {
                    DropItem = DropPackManager.Instance.GetDropPack(this);
                    if (DropItem != null)
                    {
                        if (DropItem.cashType == GameCashType.DIAMOND && diamondPoint != null)
                        {
                            if (DiamondAnim == null)
                            {
                                DiamondAnim = GameObject.Instantiate<GameObject>(Resources.Load("Particle/Prefab/zuanshi") as GameObject, diamondPoint);
                                DiamondAnim.transform.localPosition = Vector3.zero;
                            }
                            DiamondAnim.SetActive(true);
                            if (GoldAnim != null) GoldAnim.SetActive(false);


                        }
                        else if (DropItem.cashType == GameCashType.GOLD && diamondPoint != null)
                        {
                            if (GoldAnim == null)
                            {
                                GoldAnim = GameObject.Instantiate<GameObject>(Resources.Load("Particle/Prefab/Gold") as GameObject, diamondPoint);
                                GoldAnim.transform.localPosition = Vector3.zero;
                            }
                            GoldAnim.SetActive(true);
                            if (DiamondAnim != null) DiamondAnim.SetActive(false);

                        }
                    }
                    else
                    {
                        if (DiamondAnim != null) DiamondAnim.SetActive(false);
                        if (GoldAnim != null) GoldAnim.SetActive(false);

                    }
                }

            
                // In Endless, Player units get an enabled DeadLine bound to this character; every
                // other team has it disabled.
                if (StrategyGameData.Instance.currentGameMode == GameMode.Endless)
                {
                    if (this.TeamType == TeamType.Player)
                    {
                        deadLine.enabled = true;
                        deadLine.Init(this);
                    }
                    else
                    {
                        deadLine.enabled = false;
                    }
                }
            }




            CharacterHurtBox.Init(this);
            if (deadWalltrigger != null)
            {
                deadWalltrigger.Init(this);
            }

            // Every spawn starts with all colliders shown.
            this.ColliderController.ShowAllColliders();


            // A reused instance starts with no slowdown and the first CrazyPoint child hidden.
            SlowDownRate = 0f;
            if (CrazyPoint.childCount > 0)
            {
                CrazyPoint.GetChild(0).gameObject.SetActive(false);
            }

            if (shadowTransform != null)
            {
                Shadow = shadowTransform.GetComponent<SpriteRenderer>();
                if (this.CharacterData.selfType == CharacterType.Sky)
                {
                    Shadow.enabled = false;

                }
                else
                {
                    Shadow.enabled = true;
                }
            }

            // Bases register with FightSceneManager by team and move their collider to the
            // PlayerBase or EnemyBase layer. Other units go to the Enemy or Player layer, and
            // opponents turn to face left.
            switch (characterData.selfType)
            {
                case CharacterType.Base:
                    if (teamType == TeamType.Player)
                    {
                        FightSceneManager.Instance.PlayerBase = this;

                        Collider2D.gameObject.layer = LayerMask.NameToLayer("PlayerBase");

                    }
                    else
                    {

                        FightSceneManager.Instance.EnemyBase = this;
                        Collider2D.gameObject.layer = LayerMask.NameToLayer("EnemyBase");
                    }
                    break;
                default:
                    {
                        if (teamType == TeamType.Opponent)
                        {
                            Collider2D.gameObject.layer = LayerMask.NameToLayer("Enemy");
                            SwitchDirection(-1);
                        }
                        else
                        {
                            Collider2D.gameObject.layer = LayerMask.NameToLayer("Player");
                        }
                    }
                    break;
            }

            // Non-leader players take stats from CharacterData with level growth. The leader
            // player takes weapon attack and equipment defence and hp, and becomes MainPlayer.
            // Opponents use NPCData when they have it. A Story-mode opponent base then replaces
            // MaxBlood with the current stage's statue hp.
            if (teamType == TeamType.Player)
            {
                if (!IsLeaderPlayer)
                {
                    CalculateProperties(characterData);
                }
                else
                {
                    AttackValue = StrategyGameData.Instance.weaponConfig.weaponDataDictionary
                    [StrategyGameData.Instance.profile.WeaponId].Attack;

                    DefenceValue = StrategyGameData.Instance.equipConfig.equipDataDictionary
                    [StrategyGameData.Instance.profile.EquipId].defence;

                    MaxBlood = StrategyGameData.Instance.equipConfig.equipDataDictionary
                    [StrategyGameData.Instance.profile.EquipId].hp;

                    FightSceneManager.Instance.MainPlayer = this;

                }
            }
            else
            {
                if (npcData != null)
                {

                    CalculateProperties(npcData);
                }
                else
                {
                    // The enemy base has no NPC data; it keeps the hp GenerateBase gave it.
                    MaxBlood = characterData.hp;
                }
                if (IsBase && StrategyGameData.Instance.currentGameMode == GameMode.Story)
                {
                    MaxBlood = StrategyGameData.Instance.stageDataConfig.stageDataDictionary[StrategyGameData.Instance.currentStageId].statueHp;
                }
            }





            // Every spawn starts at full health, and setting Blood also updates the panel.
            Blood = MaxBlood;

            if (bloodPanel != null)
            {
                bloodPanel.Init(this, blood, MaxBlood);
            }

            // Starts grounded until the first foot cast says otherwise.
            grounded = true;

            // Buffs left from a previous life are removed through BuffSystem before movements are
            // set up.
            BuffSystem.GetInstance().ForceRemoveAllBuff(this);
            InitMovement(state);

            if (ai != null)
            {
                // On reuse, the AI is reset before it is initialized again; the first spawn skips
                // the reset.
                if (hasInitOnce) ai.Reset();

                ai.Init(this);


            }








            // scale;
            ChangeScale();


            // Applied here so the first frame already has the right scale and draw order.
            ChangeSortingOrder();

            // Set last, so every step above still treats the first spawn as the first.
            hasInitOnce = true;
        }



        /// <summary>
        /// Writes the NPC stats and AI id into the given CharacterData in place, and copies the
        /// drop settings onto this character. With null npcData, it returns the input untouched.
        /// </summary>
        CharacterData NPCData2CharacterData(CharacterData characterData, NPCData npcData)
        {
            if (npcData == null) return characterData;
            characterData.attack = npcData.attack;
            characterData.defence = npcData.defence;
            characterData.hp = npcData.hp;
            characterData.AIBehaviorId = npcData.aiId;

            DropPackId = npcData.dropPackageId;
            DropPackChance = npcData.dropChance;

            return characterData;

        }
        /// <summary>
        /// Level 0 uses the base stats; level n uses growList entry n - 1, so Level 3 reads
        /// growList[2].
        /// </summary>
        void CalculateProperties(CharacterData characterData)
        {
            {
                if (characterData.Level == 0)
                {
                    this.AttackValue = characterData.attack;
                    this.DefenceValue = characterData.defence;
                    this.MaxBlood = characterData.hp;
                }
                else
                {
                    this.AttackValue = characterData.growList[characterData.Level - 1].attack;
                    this.DefenceValue = characterData.growList[characterData.Level - 1].defence;
                    this.MaxBlood = characterData.growList[characterData.Level - 1].hp;
                }

                this.AIID = characterData.AIBehaviorId;

            }
        }
        /// <summary>
        /// Uses NPC stats directly with no level growth, and also takes the drop pack id and
        /// chance.
        /// </summary>
        void CalculateProperties(NPCData npcData)
        {
            {
                this.AttackValue = npcData.attack;
                this.DefenceValue = npcData.defence;
                this.MaxBlood = npcData.hp;

                this.AIID = npcData.aiId;

                this.DropPackId = npcData.dropPackageId;
                this.DropPackChance = npcData.dropChance;
            }
        }
        /// <summary>
        /// Reads all Movement children again, resets them on reuse, fills each typed slot, calls
        /// Init on every movement, and picks the active one from initState. GROUND, DEAD and DAMAGE
        /// map to their own movements; any other state maps to idle. It also rebuilds the event
        /// args, the starting facing and the foot and side casts.
        /// </summary>
        protected virtual void InitMovement(CharacterState initState)
        {
            myTransform = transform;
            movements = GetComponentsInChildren<Movement>();
            // Reset runs only on reuse, before Init is called again below.
            if (hasInitOnce && movements != null)
            {
                for (int i = 0; i < movements.Length; ++i)
                {
                    movements[i].Reset();

                }
            }
            for (int i = 0; i < movements.Length; ++i)
            {

                // Each check is separate, so a movement that derives from more than one of these
                // types fills every matching slot.
                if (movements[i] is Attacks && attacks == null)
                {
                    attacks = movements[i] as Attacks;
                }

                if (movements[i] is DeathMovement && deathMovement == null)
                {
                    deathMovement = movements[i];
                }

                if (movements[i] is GroundMovement && groundMovement == null)
                {
                    groundMovement = movements[i] as GroundMovement;
                }

                if (movements[i] is AirMovement && airMovement == null)
                {
                    airMovement = movements[i];
                }


                if (movements[i] is DodgeMovement && dodgeMovement == null)
                {
                    dodgeMovement = movements[i] as DodgeMovement;
                }

                if (movements[i] is IdleMovement && idleMovement == null)
                {
                    idleMovement = movements[i] as IdleMovement;
                }


                if (movements[i] is DamageMovement && damageMovement == null)
                {
                    damageMovement = movements[i] as DamageMovement;
                }
                if (movements[i] is BlastUpMovement && blastUpMovement == null)
                {
                    blastUpMovement = movements[i] as BlastUpMovement;
                }

                if (movements[i] is Freezemovement && freezemovement == null)
                {
                    freezemovement = movements[i] as Freezemovement;
                }
                if (movements[i] is DizzyMovement && dizzyMovement == null)
                {
                    dizzyMovement = movements[i] as DizzyMovement;
                }



                // Every movement is initialized, whether or not it filled a slot.
                movements[i].Init(this);

            }


            // No attack holds control at spawn.
            activeAttack = null;


            switch (initState)
            {
                case CharacterState.GROUND:
                    activeMovement = groundMovement;
                    break;
                case CharacterState.DEAD:
                    activeMovement = deathMovement;
                    break;
                case CharacterState.DAMAGE:
                    activeMovement = damageMovement;
                    break;
                default:
                    activeMovement = idleMovement;
                    break;
            }





            State = initState;

            animationEventArgs = new AnimationEventArgs(AnimationState.NONE, AnimationState.NONE);
            damageEventArgs = new DamageInfoEventArgs();

            // Facing restarts from startFacingDirection on every spawn. It is set directly,
            // without raising SwitchFaceDireciton.
            currentFacingDirection = startFacingDirection;



            // buid the collider array for switching
            if (switchCollidersOnDirectionChange)
                collidersForSwitching = GetComponentsInChildren<Collider2D>().Select(c => c.transform).ToArray();

            // The foot cast checks geometry under the feet and reaches groundedLookAhead past its
            // length.
            if (characterCanFall)
            {
                footCollider = new NoAllocationSmartcast();

                footCollider.Mob = this;
                footCollider.RaycastType = MyRaycastType.FOOT;

                footCollider.Extent = new Vector3(feetWidth, feetHeight);
                footCollider.Transform = transform;
                footCollider.LayerMask = geometryLayerMask;
                footCollider.LookAhead = groundedLookAhead;
            }

            // The left cast mirrors the right one by negating the width.
            if (detectSideCollisions)
            {
                rightSideCollider = new NoAllocationSmartcast();
                rightSideCollider.Mob = this;
                rightSideCollider.RaycastType = MyRaycastType.SIDE_RIGHT;
                rightSideCollider.Extent = new Vector3(sideWidth, sideHeight);
                rightSideCollider.Transform = transform;
                rightSideCollider.LayerMask = sideLayerMask;
                rightSideCollider.LookAhead = DefaultSideLookAhead;

                leftSideCollider = new NoAllocationSmartcast();
                leftSideCollider.Mob = this;
                leftSideCollider.RaycastType = MyRaycastType.SIDE_LEFT;
                leftSideCollider.Extent = new Vector3(-sideWidth, sideHeight);
                leftSideCollider.Transform = transform;
                leftSideCollider.LayerMask = sideLayerMask;
                leftSideCollider.LookAhead = DefaultSideLookAhead;

            }
        }

        /// <summary>
        /// Per-frame order: refresh anchors, resolve ground and gravity, push out of side contacts,
        /// choose the controlling movement, tick attack cooldowns, run the movement, publish its
        /// animation state, apply any push, then update scale and sorting. Contacts are resolved
        /// first, so the fallback in TransitionMovementControl sees this frame's grounded flag.
        /// </summary>
        protected virtual void DoUpdate()
        {
            RefreshPoint();
            if (characterCanFall)
            {
                DoFeetCollisions();
            }

            if (detectSideCollisions)
            {
                ApplySideCollisions();
            }

            TransitionMovementControl();




            if (attacks != null)
                attacks.RunCD();
            activeMovement.DoMove();

            animationPriority = activeMovement.AnimationPriority;


            // Going through the property raises ChangeAnimationState only when the state differs
            // from the last frame.
            AnimationState = activeMovement.AnimationState;



            if (pushDistance > 0)
                DoPush();

            // During blast-up, scale and draw order stay at their values from before the blast.
            if (activeMovement != blastUpMovement)
            {
                ChangeScale();

                ChangeSortingOrder();
            }


        }

        /// <summary>
        /// Runs in two passes. First, if no attack holds control and State is GROUND or IDLE_FIGHT,
        /// the first enabled Attacks that wants to attack fires (unless this is the leader player)
        /// and takes control. Then, unless the current movement forces control outside DEAD,
        /// BEAT_UP and BUFF_DIZZY, each non-attack movement whose characterState equals State takes
        /// over. A LosingControl that returns true stops this pass.
        /// </summary>
        protected virtual void TransitionMovementControl()
        {

            // Death holds control for the rest of this life; only a new Initialize replaces it.
            if (activeMovement == deathMovement)
            {
                return;
            }

            for (int i = 0; i < movements.Length; ++i)
            {
                // The activeAttack check means an attack in progress blocks new ones until
                // FinishedAttack runs.
                if (movements[i].enabled && movements[i] is Attacks && activeAttack == null)
                {

                    {
                        if (State == CharacterState.GROUND || State == CharacterState.IDLE_FIGHT)
                        {
                            {
                                if ((movements[i] as Attacks).WantsAttack())
                                {


                                    // 自己玩的时候不会自动发射子弹
                                    if (!IsLeaderPlayer)
                                    {
                                        (movements[i] as Attacks).Attack();
                                    }



                                    if (activeMovement != movements[i])
                                    {
                                        activeMovement.LosingControl();
                                        movements[i].GainingControl();
                                        activeMovement = movements[i];
                                        activeAttack = movements[i];
                                    }
                                    // At most one attack starts per frame.
                                    break;
                                }
                            }
                        }
                    }



                }

            }

            // ForceMaintainControl lets a movement keep control, except in these three states,
            // which still go through the matching pass below.
            if (activeMovement != null && activeMovement.enabled && activeMovement.ForceMaintainControl()
                && State != CharacterState.DEAD && State != CharacterState.BEAT_UP && State != CharacterState.BUFF_DIZZY)
                return;

            for (int i = 0; i < movements.Length; ++i)
            {
                // When several movements match State, each match takes over in turn. The last
                // match in movements ends up active unless a LosingControl call returns true
                // first.
                if ((State == movements[i].characterState
                    && !(movements[i] is Attacks)))
                {
                    if (activeMovement != movements[i])
                    {
                        // A true result vetoes the switch and ends this pass for the frame.
                        if (activeMovement.LosingControl())
                        {
                            return;

                        }
                        movements[i].GainingControl();
                        activeMovement = movements[i];
                    }
                }

            }

            // This fallback runs only when no movement is active, so there is none to lose
            // control.
            if (activeMovement == null)
            {
                // Ground movement is picked when the unit stands and is not rising (for example,
                // grounded with Velocity.y 0). A positive Velocity.y or no ground picks air
                // movement.
                if (grounded && Velocity.y <= 0f)
                {
                    if (activeMovement == groundMovement) return;

                    groundMovement.GainingControl();
                    activeMovement = groundMovement;
                }
                else
                {
                    if (activeMovement == airMovement) return;

                    airMovement.GainingControl();
                    activeMovement = airMovement;
                }



            }







        }

        /// <summary>
        /// Negates each collected transform's local X scale, so two calls restore the original.
        /// </summary>
        protected virtual void SwitchColliders()
        {
            for (int i = 0; i < collidersForSwitching.Length; ++i)
            {
                collidersForSwitching[i].localScale = new Vector3(
                    -collidersForSwitching[i].localScale.x,
                    collidersForSwitching[i].localScale.y, collidersForSwitching[i].localScale.z);

            }
        }

        /// <summary>
        /// Gravity runs only when the foot cast found no ground this frame.
        /// </summary>
        protected virtual void DoFeetCollisions()
        {

            ApplyFeetCollisions();

            if (!grounded)
                ApplyGravity();
        }


        /// <summary>
        /// Flips the facing sign even for a dead character, but then skips collider mirroring,
        /// movement notification and the event. It also returns early before movements exist.
        /// Unlike SwitchDirection(int), it never touches the skeleton scale.
        /// </summary>
        public virtual void SwitchDirection()
        {
            currentFacingDirection *= -1;
            if (State == CharacterState.DEAD)
                return;

            if (movements == null)
            {
                return;
            }
            if (switchCollidersOnDirectionChange)
                SwitchColliders();

            for (int i = 0; i < movements.Length; ++i)
                movements[i].SwitchDirection();

            OnSwitchDirection();
        }

        /// <summary>
        /// Sets State to Default, zeroes velocity and enables the hurt box collider again. Active
        /// movement, facing and health stay as they are.
        /// </summary>
        public virtual void Reset()
        {
            State = CharacterState.Default;
            SetVelocityX(0);
            SetVelocityY(0);

            CharacterHurtBox chb = gameObject.GetComponentInChildren<CharacterHurtBox>();
            if (chb != null && chb.GetComponent<Collider2D>() != null)
            {
                chb.GetComponent<Collider2D>().enabled = true;
            }

        }


        /// <summary>
        /// Clears activeAttack so TransitionMovementControl can start another attack, and hands
        /// control straight to ground movement without calling LosingControl or GainingControl.
        /// </summary>
        public virtual void FinishedAttack()
        {
            activeAttack = null;

            State = CharacterState.GROUND;
            activeMovement = groundMovement;
        }

        public virtual void Heal(int amount)
        {

        }

        /// <summary>
        /// Only passes the hit info on to the AI, when one is attached.
        /// </summary>
        public virtual void Damage(DamageInfo info, float damageAmount)
        {
            if (ai != null)
            {
                ai.Damaged(info);
            }

        }

        /// <summary>
        /// Tells the AI first, then raises DeadEvent. IsDead, drops and the death notification are
        /// handled by OnDead instead.
        /// </summary>
        public virtual void Kill(DamageInfo info)
        {
            if (ai != null)
            {
                ai.Killed(info);
            }

            if (DeadEvent != null)
                DeadEvent(this, null);

        }

        /// <summary>
        /// Outside blast-up, a Ground or Building unit above GROUND_Y_MAX cannot move further up,
        /// and one below GROUND_Y_MIN cannot move further down; Sky uses the sky band the same way,
        /// while Base and None are not clamped. The check uses the position before the step, so a
        /// single step can cross a band limit.
        /// </summary>
        public virtual void Translate(float x, float y, bool applyYTransformsInWorldSpace = false)
        {
            //限制英雄Y轴飞行范围

            if (this.activeMovement != blastUpMovement)
            {


                switch (this.CharacterData.selfType)
                {
                    // Ground falls through to the Building rule.
                    case CharacterType.Ground:

                    case CharacterType.Building:
                        if (transform.position.y > CharacterLoader.Instance.GROUND_Y_MAX)
                        {
                            if (y > 0) y = 0f;

                        }
                        else if (transform.position.y < CharacterLoader.Instance.GROUND_Y_MIN)
                        {
                            if (y < 0) y = 0f;
                        }
                        break;
                    case CharacterType.Sky:
                        if (transform.position.y > CharacterLoader.Instance.SKY_Y_MAX)
                        {
                            if (y > 0) y = 0f;
                        }
                        else if (transform.position.y < CharacterLoader.Instance.SKY_Y_MIN)
                        {
                            if (y < 0) y = 0f;
                        }
                        break;

                }
            }





            if (applyYTransformsInWorldSpace)
            {
                //The up and down affine transformation is considered in world space.
                myTransform.Translate(0, y * (1f - SlowDownRate), 0, Space.World);
                //The left and right affine transformation is considered in self space to avoid the problem of incorrect transformation after the object rotates.
                myTransform.Translate(x * (1f - SlowDownRate), 0, 0, Space.Self);
            }
            else
            {
                myTransform.Translate(x * (1f - SlowDownRate), y * (1f - SlowDownRate), 0, Space.Self);
            }

            // Holds this step's displacement, not a per-second rate: x 0.2 with SlowDownRate 0.5
            // stores 0.1.
            CurrentVelocity = new Vector2(x * (1f - SlowDownRate), y * (1f - SlowDownRate));

            // Runs after every move, so any Translate keeps the unit inside the scene edges.
            EdgeDetection();
        }

        /// <summary>
        /// Clamps only downward speed. For example, Velocity.y -14 plus -3 gives -17, which becomes
        /// -15 with the default terminalVelocity.
        /// </summary>
        public virtual void AddVelocity(float x, float y)
        {
            Velocity = new Vector2(Velocity.x + x, Velocity.y + y);
            if (Velocity.y < terminalVelocity)
            {
                Velocity = new Vector2(Velocity.x, terminalVelocity);
            }

        }

        public virtual void SetVelocityX(float x)
        {
            Velocity = new Vector2(x, Velocity.y);
        }

        public virtual void SetVelocityY(float y)
        {
            Velocity = new Vector2(Velocity.x, y);
            if (Velocity.y < terminalVelocity)
            {
                Velocity = new Vector2(Velocity.x, terminalVelocity);
            }
        }

        public virtual void AddAnimationState(AnimationState state)
        {
            AnimationState = state;
        }

        /// <summary>
        /// One gravity step. With customGravity -15 and FrameTime 0.02, Velocity.y drops by 0.3,
        /// and the unit then moves by Velocity.y times 0.02.
        /// </summary>
        public virtual void ApplyGravity()
        {
            AddVelocity(0, TimeManager.FrameTime * customGravity);
            if (Velocity.y < terminalVelocity)
            {
                SetVelocityY(terminalVelocity);
            }
            Translate(0f, Velocity.y * TimeManager.FrameTime, false);
        }

        /// <summary>
        /// Resets grounded and GroundLayer, then casts once. distance is how far the hit lies
        /// beyond the cast length: a negative value means the feet are inside the ground, and
        /// anything up to groundedLookAhead counts as grounded. For example, Length 0.5, LookAhead
        /// 0.1 and fraction 0.75 give 0.45 - 0.5 = -0.05, so the unit is grounded and lifted by
        /// 0.05.
        /// </summary>
        public virtual void ApplyFeetCollisions()
        {
            float min = 0;
            float minFeetDistance = float.MaxValue;
            GroundLayer = -1;
            grounded = false;
            RaycastHit2D hit = footCollider.GetRaycastHit();
            if (hit.collider != null)
            {
                float distance = hit.fraction * (footCollider.Length + footCollider.LookAhead) - footCollider.Length;
                if (distance < min)
                {
                    min = distance;
                }
                if (distance <= groundedLookAhead)
                {
                    grounded = true;
                    if (distance < minFeetDistance)
                    {
                        minFeetDistance = distance;
                    }
                    GroundLayer = hit.collider.gameObject.layer;
                }
            }
            if (grounded)
            {
                // Upward velocity is kept, so a unit can leave the ground while the cast still
                // touches it.
                if (Velocity.y <= 0)
                {
                    SetVelocityY(0f);
                }
            }
            if (min < 0)
            {
                Translate(0, -min, false);

            }
            else
            {
                // Snapping moves along world-space Y, so a rotated unit is pulled straight down by
                // the gap.
                if (grounded && activeMovement.ShouldSnapToGround)
                {
                    Translate(0, -minFeetDistance, true);
                }
            }
        }

        /// <summary>
        /// Fixed buffers for ApplyMySideCollisions; RaycastNonAlloc stores at most four hits per
        /// side.
        /// </summary>
        private RaycastHit2D[] leftRaycastHit2D = new RaycastHit2D[4];
        private RaycastHit2D[] rightRaycastHit2D = new RaycastHit2D[4];
        private int leftHitCount = 0;
        private int rightHitCount = 0;
        /// <summary>
        /// The left cast is checked when facing left or moving left, the right cast when facing
        /// right or moving right; with facing 0, both are checked. The unit is pushed back by the
        /// deeper overlap. For example, right Length 0.3, LookAhead 0.05 and fraction 0.5 give 0.3
        /// - 0.175 = 0.125, moving the unit 0.125 left. A hit on a checked side also cancels a
        /// push.
        /// </summary>
        public virtual void ApplySideCollisions()
        {
            float maxReduction = 0;
            int direction = 0;
            RaycastHit2D leftHit = leftSideCollider.GetRaycastHit();
            RaycastHit2D rightHit = rightSideCollider.GetRaycastHit();
            if (currentFacingDirection <= 0 || Velocity.x < 0)
            {
                if (leftHit.collider != null)
                {
                    pushDistance = 0;
                    float distance = leftSideCollider.Length - (leftHit.fraction * (leftSideCollider.Length + leftSideCollider.LookAhead));
                    if (distance > maxReduction)
                    {
                        maxReduction = distance;
                        direction = -1;
                    }
                }
            }

            if (currentFacingDirection >= 0 || Velocity.x > 0)
            {
                if (rightHit.collider != null)
                {
                    pushDistance = 0;
                    float distance = rightSideCollider.Length - (rightHit.fraction * (rightSideCollider.Length + rightSideCollider.LookAhead));
                    if (distance > maxReduction)
                    {
                        maxReduction = distance;
                        direction = 1;
                    }
                }
            }
            if (maxReduction > 0)
            {

                Translate(-direction * maxReduction, 0, false);
                // Only velocity pointing into the wall is zeroed; moving away from it keeps its
                // speed.
                if (direction > 0 && Velocity.x > 0)
                {
                    // hitting a wall so set velocity to zero
                    SetVelocityX(0);
                }
                if (direction < 0 && Velocity.x < 0)
                {
                    SetVelocityX(0);
                }
            }
        }

        /// <summary>
        /// A new call replaces any push in progress. time must be above 0, because the speed is
        /// divided by it.
        /// </summary>
        public void PushCharacter(float distance, float time, int direction)
        {
            pushDistance = distance;
            // pushSpeed is signed by direction (+1 right, -1 left) and DoPush applies it as it is.
            // For example, a distance of 2 over 0.5 seconds gives a speed of 4.
            pushSpeed = direction * distance / time;
        }
        /// <summary>
        /// Moves one frame's worth and subtracts its absolute size, so the last frame can overshoot
        /// distance by up to one step. The full step is subtracted even when SlowDownRate or clamps
        /// shorten the actual move. At speed 4 and FrameTime 0.02, each frame moves 0.08, about 25
        /// frames for a distance of 2.
        /// </summary>
        void DoPush()
        {
            float movement = pushSpeed * TimeManager.FrameTime;
            Translate(movement, 0, false);
            pushDistance -= Mathf.Abs(movement);
        }

        /// <summary>
        /// Linear scan of BuffList by buffData.buffType; a null or empty list gives false.
        /// </summary>
        public bool ContainsBuff(BuffType buffType)
        {
            if (BuffList == null || BuffList.Count == 0)
            {
                return false;
            }


            for (int i = 0; i < BuffList.Count; i++)
            {
                if (BuffList[i].buffData.buffType == buffType)
                {
                    return true;
                }
            }

            return false;
        }

        public void ApplyMyFeetCollisions()
        {
        }


        /// <summary>
        /// Casts 0.5 units left and right from half a unit above the pivot, with no layer mask, and
        /// only logs when a Character other than this one is hit. Position and velocity are not
        /// changed.
        /// </summary>
        public void ApplyMySideCollisions()
        {
            leftHitCount = Physics2D.RaycastNonAlloc(new Vector2(transform.position.x, transform.position.y + 0.5f), Vector2.left, leftRaycastHit2D, 0.5f);

            rightHitCount = Physics2D.RaycastNonAlloc(new Vector2(transform.position.x, transform.position.y + 0.5f), Vector2.right, rightRaycastHit2D, 0.5f);

            for (int a = 0; a < leftHitCount; a++)
            {
                if (leftRaycastHit2D[a].GetCharacter() != null)
                {

                    if (leftRaycastHit2D[a].GetCharacter() != this)
                    {
                        Debug.Log("发现左侧有人挡着");
                    }
                }
            }


            for (int a = 0; a < rightHitCount; a++)
            {
                if (rightRaycastHit2D[a].GetCharacter() != null)
                {

                    if (rightRaycastHit2D[a].GetCharacter() != this)
                    {
                        Debug.Log("发现右侧有人挡着");
                    }
                }
            }
            leftHitCount = 0;
            rightHitCount = 0;
        }




        /// <summary>
        /// The skeleton X scale takes the sign of the direction.
        /// </summary>
        public void SwitchDirection(int direction)
        {
            // Does nothing when already facing that way. Otherwise the skeleton keeps its X scale
            // magnitude and takes direction's sign, so scale 0.8 with direction -1 gives -0.8, and
            // Z is set to 1. Unlike the parameterless overload, movements and colliders are not
            // told.
            if (this.currentFacingDirection != direction)
            {
                currentFacingDirection = direction;
                Skeleton.localScale = new Vector3(Mathf.Abs(Skeleton.localScale.x) * direction, Skeleton.localScale.y, 1f);
                OnSwitchDirection();
            }
        }



        /// <summary>
        /// Opponents face the player base and everyone else faces the enemy base: left when to the
        /// right of it, otherwise right, including when level with it. Both bases must already be
        /// registered by their own Initialize.
        /// </summary>
        public void FaceOpponentBase()
        {
            if (TeamType == TeamType.Opponent)
            {

                if (transform.position.x > FightSceneManager.Instance.PlayerBase.transform.position.x)
                {
                    SwitchDirection(-1);
                }
                else
                {
                    SwitchDirection(1);
                }
            }
            else
            {
                if (transform.position.x > FightSceneManager.Instance.EnemyBase.transform.position.x)
                {
                    SwitchDirection(-1);
                }
                else
                {
                    SwitchDirection(1);
                }
            }

        }

        /// <summary>
        /// aimPoint, frontPoint and backPoint are required. attackBasePoint is optional, and
        /// AttackBasePoint keeps its last value while it is missing.
        /// </summary>
        void RefreshPoint()
        {

            AimPoint = aimPoint.position;
            FrontPoint = frontPoint.position;

            BackPoint = backPoint.position;

            if (attackBasePoint != null)
            {
                AttackBasePoint = attackBasePoint.position;

            }
        }


        /// <summary>
        /// Set per character type in InitOnlyOnce and used by ChangeScale.
        /// </summary>
        float YDistance_Total;
        float YDistance_Mine;
        float scaleDelta;

        float currentScale;
        /// <summary>
        /// Shrinks the unit linearly as it rises through its band. For example, a band from 2 to 6
        /// (total 4), scaleDelta 0.4 and y 4 give 1 - 2 * 0.4 / 4 = 0.8. The skeleton takes that
        /// scale on all axes, with X negated when facing -1; a facing other than 1 or -1 leaves the
        /// skeleton unchanged. The leader player and bases keep their scale.
        /// </summary>
        void ChangeScale()
        {
            if (IsLeaderPlayer || IsBase)
            {
                return;

            }

            if (this.CharacterData.selfType == CharacterType.Ground ||
          this.CharacterData.selfType == CharacterType.Building ||
          this.CharacterData.selfType == CharacterType.Base)
            {
                YDistance_Mine = transform.position.y - CharacterLoader.Instance.GROUND_Y_MIN;

            }
            if (this.CharacterData.selfType == CharacterType.Sky)
            {
                YDistance_Mine = transform.position.y - CharacterLoader.Instance.SKY_Y_MIN;

            }

            currentScale = 1f - (YDistance_Mine * scaleDelta / YDistance_Total);
            if (currentFacingDirection == -1 && !IsBase)
            {
                Skeleton.localScale = new Vector3(-currentScale, currentScale, currentScale);
            }
            if (currentFacingDirection == 1 && !IsBase)
            {
                Skeleton.localScale = new Vector3(currentScale, currentScale, currentScale);
            }

            localScale = Skeleton.localScale.y;

        }



        float groundYMax, groundYMin, skyYMax, skyYMin;
        int GroundSortingOrderMax, GroundSortingOrderMin;
        int SkySortingOrderMax, SkySortingOrderMin;


        float localScale;
        float calculatedOrder;
        /// <summary>
        /// Maps Y linearly onto a sorting range, so lower units draw in front. For ground, the
        /// order is GroundSortingOrderMin at groundYMax and the Max at groundYMin. For example, a
        /// band from 2 to 6, a range from 100 to 200 and y 5 give 100 + (5 - 6) / (2 - 6) * 100 =
        /// 125. Sky maps skyYMax to SkySortingOrderMin the same way.
        /// </summary>
        public void ChangeSortingOrder()
        {
            if (IsLeaderPlayer || IsBase)
            {
                return;

            }

            if (this.CharacterData.selfType == CharacterType.Ground || this.CharacterData.selfType == CharacterType.Building)
            {
                calculatedOrder = GroundSortingOrderMin + (transform.position.y - groundYMax) / (groundYMin - groundYMax) * (GroundSortingOrderMax - GroundSortingOrderMin);

                // Ground renderers by index: 0 at the base order, 1 one above, 2 two below and 3
                // one below. Renderers past index 3 keep their order. The canvas draws one above
                // the base.
                for (int i = 0; i < SkeletonMesRender.Length; i++)
                {
                    if (i == 0)
                    {
                        SkeletonMesRender[i].sortingOrder = (int)calculatedOrder;
                    }

                    if (i == 1)
                    {
                        SkeletonMesRender[i].sortingOrder = (int)calculatedOrder + 1;
                    }
                    if (i == 2)
                    {
                        SkeletonMesRender[i].sortingOrder = (int)calculatedOrder - 2;
                    }
                    if (i == 3)
                    {
                        SkeletonMesRender[i].sortingOrder = (int)calculatedOrder - 1;
                    }
                }
                Canvas.sortingOrder = (int)calculatedOrder + 1;

                if (Shadow != null)
                {
                    Shadow.sortingOrder = (int)calculatedOrder;
                }
            }
            if (this.CharacterData.selfType == CharacterType.Sky)
            {
                calculatedOrder = SkySortingOrderMin + (skyYMax - transform.position.y) / (skyYMax - skyYMin) * (SkySortingOrderMax - SkySortingOrderMin);

                // Sky renderers 0 and 1 get the base order and base plus 1; all others sit one
                // below the base.
                for (int i = 0; i < SkeletonMesRender.Length; i++)
                {
                    if (i < 2)
                    {
                        SkeletonMesRender[i].sortingOrder = (int)calculatedOrder + i;
                    }
                    else
                    {
                        SkeletonMesRender[i].sortingOrder = (int)calculatedOrder - 1;
                    }
                }
                Canvas.sortingOrder = (int)calculatedOrder + 1;
            }
            // Types other than Ground, Building and Sky leave calculatedOrder at its previous
            // value, so SortingOrder repeats it.
            SortingOrder = (int)calculatedOrder;

        }




        /// <summary>
        /// Marks the unit airborne and records the starting Y. During blast-up, Translate skips its
        /// band clamp and DoUpdate holds scale and sorting.
        /// </summary>
        public void StartBlastUp()
        {
            grounded = false;
            BlastUp_baseY = transform.position.y;
        }
        /// <summary>
        /// Only requests IDLE_FIGHT; the movement switch happens in the next
        /// TransitionMovementControl.
        /// </summary>
        public void FinishBlastUp()
        {
            State = CharacterState.IDLE_FIGHT;
        }


        /// <summary>
        /// Keeps the position inside the edges read at first init and reports a left or right hit
        /// to the DeadWallTrigger. The top edge is clamped without a report, and no bottom edge is
        /// checked. Each clamp also sets Z to 0.
        /// </summary>
        void EdgeDetection()
        {
            if (transform.position.x < edge_leftX)
            {
                transform.position = new Vector3(edge_leftX, transform.position.y, 0);
                if (deadWalltrigger != null) deadWalltrigger.Trigger(Direction.Left);
            }
            if (transform.position.x > edge_rightX)
            {
                transform.position = new Vector3(edge_rightX, transform.position.y, 0);
                if (deadWalltrigger != null) deadWalltrigger.Trigger(Direction.Right);
            }

            if (transform.position.y > edge_topY)
            {
                transform.position = new Vector3(transform.position.x, edge_topY, 0);
            }

        }

        /// <summary>
        /// 当角色死亡时（DESTORY调用之前）调用
        /// </summary>
        public void OnDead()
        {
            IsDead = true;
            // In Endless, a dead opponent with NPC data hands over its rolled drop, and unless it
            // is a base or the leader it adds one to EndlessTotalKills.
            if (StrategyGameData.Instance.currentGameMode == GameMode.Endless)
            {
                if (this.TeamType == TeamType.Opponent)
                {
                    if (this.NPCData != null && DropItem != null)
                    {
                        DropPackManager.Instance.Drop(this, DropItem, transform.position);
                    }
                    if (!IsBase && !IsLeaderPlayer)
                        FightSceneManager.Instance.EndlessTotalKills += 1;
                }
            }
            // The CHARACTER_DEAD notification is posted in every mode and for both teams.
            XJEventManager.Instance.PostNotification(XJEventType.CHARACTER_DEAD, this, new DeathEventArgs(this, TeamType));
        }
        /// <summary>
        /// Target of the Invoke string in Initialize, so renaming it breaks the JustBorn timer.
        /// </summary>
        void JustBornEnd()
        {
            JustBorn = false;
        }

        #endregion
    }
}
