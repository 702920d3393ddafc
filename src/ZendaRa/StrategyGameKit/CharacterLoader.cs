/*
 * Spawns and tracks every unit of both teams in a fight. Init must run first. It creates the team
 * lists, works out the ground and sky spawn rows, loads the enemy spawn queues from stage data (a
 * random stage in Endless mode) and fills the player's candidate queue from saved prefs. Every
 * spawn goes through GenerateOneUnit, which takes a pooled object, reskins it, places it, adds it
 * to PlayerTeamList or OpponentTeamList and initializes it. The CallTeammate and CallOpponent
 * coroutines drive it on timers, and CHARACTER_DEAD events take units back out of the lists.
 */
using System.Collections;
using System.Collections.Generic;
using Spine.Unity;
using UnityEngine;

namespace ZendaRa.StrategyGameKit
{
    /// <summary>
    /// 人物管理器
    /// </summary>
    public class CharacterLoader : MonoBehaviour
    {
        [Header("地面最外层角色层级")]
        public int GroundSortingOrderMax = 4000;
        /// <summary>
        /// With the default values, GenerateBase puts the base's Skeleton renderer at
        /// GroundSortingOrderMin - 900, which is 100, below every ground sorting value set here.
        /// </summary>
        [Header("地面最内层角色层级")]
        public int GroundSortingOrderMin = 1000;
        [Header("天空最外层角色层级")]
        public int SkySortingOrderMax = 3500;
        [Header("天空最内层角色层级")]
        public int SkySortingOrderMin = 1500;

        /// <summary>
        /// Set by Init from the spawn rows: the ground range runs from row 0 to row 3, and the sky
        /// range from sky row 0 to sky row 2. These are the player-column rows, which share their y
        /// values with the enemy column.
        /// </summary>
        [HideInInspector]
        public float GROUND_Y_MIN;
        [HideInInspector]
        public float GROUND_Y_MAX;
        [HideInInspector]
        public float SKY_Y_MIN;
        [HideInInspector]
        public float SKY_Y_MAX;
        /// <summary>
        /// Filled by Init. Ground slots 0–3 are the player column at PlayerBornPointX and slots 4–7
        /// the enemy column at EnemyBornPointX. Sky slots 0–2 are player and 3–5 are enemy.
        /// GenerateOneUnit picks from these index ranges when no BornConfig is given.
        /// </summary>
        [HideInInspector]
        public Vector2[] groundBornPosition;
        [HideInInspector]
        public Vector2[] skyBornPosition;
        /// <summary>
        /// 出兵容器：关卡的短兵出兵容器
        /// 增援容器：无尽模式的增援容器
        /// </summary>
        public List<CharacterUnit> OpponentContainer_Init { get; protected set; }
        /// <summary>
        /// 出兵容器：关卡的循环出兵容器
        /// </summary>
        public List<CharacterUnit> OpponentContainer_Loop { get; protected set; }

        /// <summary>
        /// 战斗候补出兵容器（默认两个，可更改），正在生成的单位是处于临时阶段的生成。
        /// 记录的是玩家所选的Id
        /// </summary>
        public List<CharacterUnit> TeammateContainer { get; protected set; }

        /// <summary>
        /// 场上所有的玩家角色对象列表。（或许可以将其放在PlayerManager 里）
        /// </summary>
        public List<Character> OpponentTeamList { get; protected set; }
        public List<Character> PlayerTeamList { get; protected set; }

        /// <summary>
        /// Assigned in Awake and cleared in OnDestroy, so it only refers to a live loader between
        /// those two calls.
        /// </summary>
        public static CharacterLoader Instance;
        /// <summary>
        /// Number of units spawned since the last Init. GenerateOneUnit uses it as the 0-based
        /// InstanceId and, plus one, as the "No." suffix in the object name.
        /// </summary>
        private int totalCount = 0;

        /// <summary>
        /// Upper bound for Endless_Round, read in Init from global data key "111" minus one.
        /// </summary>
        private int Endlless_MaxLevel;//无尽模式最大推进到多少关数，由于无尽模式暂时只有40关，所以就是由40关来决定增幅上限
        /// <summary>
        /// Offset added to the numeric NPC ids in Endless mode. Init sets it to -1 so that the
        /// first InstallEnemy call raises it to 0 before the first wave.
        /// </summary>
        public int Endless_Round { get; set; }
        /// <summary>
        /// Reset to 0 by InstallEnemy. CallOpponent runs the Endless loop container while this is
        /// below 2, so it runs twice per round.
        /// </summary>
        private int EndlessRepeatTimes;//无尽模式中，循环出兵容器重复次数

        /// <summary>
        /// Character and NPC tables cached by Init. InstallPlayer, GenerateBase and the call
        /// coroutines all read them, so none of these may run before Init.
        /// </summary>
        private Dictionary<string, CharacterData> characterDataDictionary;
        private Dictionary<string, NPCData> npcDataDictionary;
        private string stageId;

        private void Awake()
        {
            Instance = this;
        }

        private void OnEnable()
        {
            // Subscribing here and unsubscribing in OnDisable means a disabled loader no longer
            // edits the team lists when units die.
            XJEventManager.Instance.AddListener(XJEventType.CHARACTER_DEAD, OnCharacterDead);
        }

        private void OnDisable()
        {
            XJEventManager.Instance.RemoveListener(XJEventType.CHARACTER_DEAD, OnCharacterDead);
        }

        private void OnDestroy()
        {
            StopCoroutine(CallOpponent());
            Instance = null;
        }

        #region 初始化
        /// <summary>
        /// Preconditions: FightSceneManager.PointConfig needs index 0 (Stage) and index 1 (every
        /// other mode), and globalDataList needs at least six entries, because indices 0–5 are
        /// read. In Stage mode the stageId must be a key in stageDataDictionary.
        /// </summary>
        public void Init(string stageId)
        {
            this.stageId = stageId;

            PlayerTeamList = new List<Character>();
            OpponentTeamList = new List<Character>();
            TeammateContainer = new List<CharacterUnit>();

            groundBornPosition = new Vector2[8];
            skyBornPosition = new Vector2[6];
            // Resetting the counter makes object names and InstanceIds restart from the beginning
            // in each fight.
            totalCount = 0;

            List<GlobalData> globalDataList = StrategyGameData.Instance.globalDataConfig.globalDataList;
            PointConfig config;
            if (StrategyGameData.Instance.currentGameMode == GameMode.Stage)
            {
                config = FightSceneManager.Instance.PointConfig[0];
            }
            else
            {
                config = FightSceneManager.Instance.PointConfig[1];
            }

            #region 计算生成角色的地面出生点
            //地面
            groundBornPosition[0] = new Vector2(config.PlayerBornPointX, config.CharacterBornOffsetY);
            // Each ground row sits one gap above the previous one, using globalDataList[0..2]. For
            // example, with CharacterBornOffsetY = -2 and gaps of 0.5 each, rows 0–3 are at y -2,
            // -1.5, -1 and -0.5. The enemy rows 4–7 repeat the same y values at EnemyBornPointX.
            groundBornPosition[1] = new Vector2(config.PlayerBornPointX, groundBornPosition[0].y + globalDataList[0].value);
            groundBornPosition[2] = new Vector2(config.PlayerBornPointX, groundBornPosition[1].y + globalDataList[1].value);
            groundBornPosition[3] = new Vector2(config.PlayerBornPointX, groundBornPosition[2].y + globalDataList[2].value);

            groundBornPosition[4] = new Vector2(config.EnemyBornPointX, config.CharacterBornOffsetY);
            groundBornPosition[5] = new Vector2(config.EnemyBornPointX, groundBornPosition[4].y + globalDataList[0].value);
            groundBornPosition[6] = new Vector2(config.EnemyBornPointX, groundBornPosition[5].y + globalDataList[1].value);
            groundBornPosition[7] = new Vector2(config.EnemyBornPointX, groundBornPosition[6].y + globalDataList[2].value);

            //空中
            skyBornPosition[0] = new Vector2(config.PlayerBornPointX, config.CharacterBornOffsetY + globalDataList[0].value / 2.0f + globalDataList[5].value);
            // Sky row 0 sits half of the first ground gap plus globalDataList[5] above ground row
            // 0. Rows 1 and 2 add globalDataList[3] and globalDataList[4]. For example, with
            // offset -2, gap[0] 0.5 and gap[5] 3, sky row 0 is at y 1.25.
            skyBornPosition[1] = new Vector2(config.PlayerBornPointX, skyBornPosition[0].y + globalDataList[3].value);
            skyBornPosition[2] = new Vector2(config.PlayerBornPointX, skyBornPosition[1].y + globalDataList[4].value);

            skyBornPosition[3] = new Vector2(config.EnemyBornPointX, config.CharacterBornOffsetY + globalDataList[0].value / 2.0f + globalDataList[5].value);
            skyBornPosition[4] = new Vector2(config.EnemyBornPointX, skyBornPosition[3].y + globalDataList[3].value);
            skyBornPosition[5] = new Vector2(config.EnemyBornPointX, skyBornPosition[4].y + globalDataList[4].value);

            //配置角色的Y轴生成范围，玩家角色的生成范围实际上是使用敌方角色的这两个值。
            GROUND_Y_MIN = groundBornPosition[0].y;
            GROUND_Y_MAX = groundBornPosition[3].y;
            SKY_Y_MIN = skyBornPosition[0].y;
            SKY_Y_MAX = skyBornPosition[2].y;
            #endregion

            #region 准备面对召唤到达的角色

            // In Stage mode the spawn queues are the stage's own init and loop lists. Modes that
            // are neither Stage nor Endless leave both queues as they were.
            if (StrategyGameData.Instance.currentGameMode == GameMode.Stage)
            {
                StageData stageData = StrategyGameData.Instance.stageDataConfig.stageDataDictionary[stageId];
                OpponentContainer_Init = stageData.opponentunitList_Init;
                OpponentContainer_Loop = stageData.opponentunitList_Loop;
            }

            if (StrategyGameData.Instance.currentGameMode == GameMode.Endless)
            {
                // Starting at -1 lets the increment in InstallEnemy produce round 0 for the first
                // wave. Endlless_Round's cap has to be set before InstallEnemy runs, because the
                // increment is compared against it.
                Endless_Round = -1;
                Endlless_MaxLevel = (int)StrategyGameData.Instance.globalDataConfig.globalDataDictionary["111"].value - 1;
                InstallEnemy();
            }
            #endregion

            // These tables are filled after the mode branches but before InstallPlayer, which
            // reads CDTime from characterDataDictionary.
            characterDataDictionary = StrategyGameData.Instance.characterDataConfig.characterDataDictionary;
            npcDataDictionary = StrategyGameData.Instance.npcConfig.npcDataDictionary;

            InstallPlayer();
        }
        #endregion

        #region 角色生成

        /// <summary>
        /// 生成玩家角色
        /// </summary>
        /// <param name="position">生成位置</param>
        /// <returns>生成的角色</returns>
        public Character GeneratePlayer(Vector3 position)
        {
            // Builds the leader from template "997". Setting Id to "Player" is what makes
            // GenerateOneUnit skip the born notice, use ChangeSkinForPlayer and set
            // IsLeaderPlayer. Attack comes from the equipped weapon, and defence and hp come from
            // the equipped armour in the profile.
            Dictionary<string, WeaponData> weaponDict = StrategyGameData.Instance.weaponConfig.weaponDataDictionary;
            Dictionary<string, EquipData> equipDict = StrategyGameData.Instance.equipConfig.equipDataDictionary;//装备
            CharacterData playerData = StrategyGameData.Instance.characterDataConfig.characterDataDictionary["997"];
            playerData.Id = "Player";//这样是为了创建的时候区分是否是玩家本身
            playerData.attack = weaponDict[StrategyGameData.Instance.profile.WeaponId].Attack;
            playerData.defence = equipDict[StrategyGameData.Instance.profile.EquipId].defence;
            playerData.hp = equipDict[StrategyGameData.Instance.profile.EquipId].hp;

            // The resourceFileName selects the pooled prefab "Prefab/Character/Player".
            playerData.resourceFileName = "Player";

            return GenerateOneUnit(playerData, TeamType.Player, new BornConfig(position));
        }

        /// <summary>
        /// 生成传送门
        /// </summary>
        /// <returns></returns>
        public Character GenerateBase(TeamType teamType, Vector3 position)
        {
            // Works on a clone of template "998", so the hp and file-name changes below stay out
            // of the shared table. The Id "Base" makes GenerateOneUnit set IsBase and makes
            // ChangeSkin choose skin "0". Because selfType is Base, the base is placed like a
            // ground unit and no born notice is posted.
            CharacterData baseData = characterDataDictionary["998"].Clone();
            baseData.Id = "Base";//这样是为了创建的时候区分是否是玩家本身
            baseData.selfType = CharacterType.Base;//角色类型为基地
            if (teamType == TeamType.Player)
            {
                baseData.resourceFileName = "PlayerBase";
                //如果等级是0级，取初始数据，否则取升级值
                if (baseData.Level == 0)
                {
                    baseData.hp = StrategyGameData.Instance.characterDataConfig.characterDataDictionary["998"].hp;
                }
                else
                {
                    baseData.hp = StrategyGameData.Instance.characterDataConfig.characterDataDictionary["998"].growList[baseData.Level - 1].hp;
                }
            }

            if (teamType == TeamType.Opponent)
            {
                baseData.resourceFileName = "EnemyBase";
                if (StrategyGameData.Instance.currentGameMode == GameMode.Stage)
                {
                    baseData.hp = StrategyGameData.Instance.stageDataConfig.stageDataDictionary[stageId].statueHp;
                }
                else
                {
                    baseData.hp = float.MaxValue;
                }
            }

            baseData.deathType = DeathType.ParticleAndAnimation;
            Character character = GenerateOneUnit(baseData, teamType, new BornConfig(position)); //生成对象
            // The sorting order is set after GenerateOneUnit returns and needs a direct child
            // named "Skeleton" with a MeshRenderer. This puts the base behind the ground layers
            // (100 with default values).
            character.transform.Find("Skeleton").GetComponent<MeshRenderer>().sortingOrder = GroundSortingOrderMin - 900;
            return character;
        }

        /// <summary>
        /// Applies a Spine skin to every SkeletonAnimation under obj. SetSlotsToSetupPose and Apply
        /// follow each SetSkin so the new attachments show at once, with the current animation
        /// applied again on top.
        /// </summary>
        private void ChangeSkin(GameObject obj, CharacterData characterData)
        {
            if (characterData == null)
            {
                Debug.LogError("characterData = null, 换装失败");
                return;
            }
            SkeletonAnimation[] skeletonAnimation = obj.GetComponentsInChildren<SkeletonAnimation>();

            // For this Id only the first SkeletonAnimation is changed, to "default", so at least
            // one must exist under obj.
            if (characterData.Id.Equals("999"))//替身使者-杰洛拉
            {
                skeletonAnimation[0].Skeleton.SetSkin("default");
                skeletonAnimation[0].Skeleton.SetSlotsToSetupPose();
                skeletonAnimation[0].AnimationState.Apply(skeletonAnimation[0].Skeleton);
                return;
            }

            // Upgraded units use growList[Level - 1].skeletonName, for example level 1 reads
            // growList[0]. At level 0 the base gets skin "0" and every other unit gets skin "1".
            if (characterData.Level > 0)
            {
                for (int i = 0; i < skeletonAnimation.Length; i++)
                {
                    skeletonAnimation[i].Skeleton.SetSkin(characterData.growList[characterData.Level - 1].skeletonName);
                    skeletonAnimation[i].Skeleton.SetSlotsToSetupPose();
                    skeletonAnimation[i].AnimationState.Apply(skeletonAnimation[i].Skeleton);
                }
            }
            else
            {
                for (int i = 0; i < skeletonAnimation.Length; i++)
                {
                    if (characterData.Id.Equals("Base"))
                        skeletonAnimation[i].Skeleton.SetSkin("0");
                    else
                        skeletonAnimation[i].Skeleton.SetSkin("1");

                    skeletonAnimation[i].Skeleton.SetSlotsToSetupPose();
                    skeletonAnimation[i].AnimationState.Apply(skeletonAnimation[i].Skeleton);
                }
            }
        }

        /// <summary>
        /// Enemy variant that takes its skin name from the NPC record. Substring(0, 3) throws if
        /// the NPC Id is shorter than three characters.
        /// </summary>
        private void ChangeSkin(GameObject characterObject, NPCData npcData)
        {
            if (npcData == null)
            {
                Debug.LogError("npcData = null, 换装失败");
                return;
            }

            if (npcData.Id.Substring(0, 3).Equals("999"))//替身使者-杰洛拉
            {
                // This branch only sets initialSkinName on the first SkeletonAnimation found,
                // instead of calling SetSkin on the live skeleton as the loop below does.
                characterObject.GetComponentInChildren<SkeletonAnimation>().initialSkinName = "default";
                return;
            }
            SkeletonAnimation[] skeletonAnimation = characterObject.GetComponentsInChildren<SkeletonAnimation>();

            for (int i = 0; i < skeletonAnimation.Length; i++)
            {
                skeletonAnimation[i].Skeleton.SetSkin(npcData.skinName);
                skeletonAnimation[i].Skeleton.SetSlotsToSetupPose();
                skeletonAnimation[i].AnimationState.Apply(skeletonAnimation[i].Skeleton);
            }
        }

        /// <summary>
        /// Gives the leader's body ("Skeleton") and its weapon node ("BoneFollow") the same skin,
        /// named by the equipped weapon's WeaponSpriteName, so the two always match. Both children
        /// must exist, and the weapon id must be in the weapon table.
        /// </summary>
        private void ChangeSkinForPlayer(GameObject player)
        {
            Dictionary<string, WeaponData> weaponDict = StrategyGameData.Instance.weaponConfig.weaponDataDictionary;
            string weaponId = StrategyGameData.Instance.profile.WeaponId;
            SkeletonAnimation playerSkeletonAnimation = player.transform.FindDeepChild("Skeleton").GetComponent<SkeletonAnimation>();
            SkeletonAnimation playerwWeaponNodeSkeletonAnimation = player.transform.FindDeepChild("BoneFollow").GetComponent<SkeletonAnimation>();
            playerSkeletonAnimation.Skeleton.SetSkin(weaponDict[weaponId].WeaponSpriteName);
            playerSkeletonAnimation.Skeleton.SetSlotsToSetupPose();
            playerSkeletonAnimation.AnimationState.Apply(playerSkeletonAnimation.Skeleton);

            playerwWeaponNodeSkeletonAnimation.Skeleton.SetSkin(weaponDict[weaponId].WeaponSpriteName);
            playerwWeaponNodeSkeletonAnimation.Skeleton.SetSlotsToSetupPose();
            playerwWeaponNodeSkeletonAnimation.AnimationState.Apply(playerwWeaponNodeSkeletonAnimation.Skeleton);
        }

        /// <summary>
        /// 生成一个角色单位
        /// </summary>
        /// <param name="characterData">角色数据</param>
        /// <param name="team">队伍名称</param>
        /// <param name="bornConfig">设定生成位置</param>
        /// <param name="npcData">要生成的角色的NPC数据 目前只有TeamType.Opponent阵营下会传入该参数</param>
        /// <returns>生成的角色</returns>
        public Character GenerateOneUnit(CharacterData characterData, TeamType teamType, BornConfig bornConfig = null, NPCData npcData = null)
        {
            #region 台词
            // The born notice, sent with the character Id as sender, is posted only for
            // player-team units that are neither the leader nor a base.
            if (!characterData.Id.Equals("Player") && characterData.selfType != CharacterType.Base && teamType == TeamType.Player)
            {
                XJEventManager.Instance.PostNotification(XJEventType.CHARACTER_BORN, characterData.Id, System.EventArgs.Empty);
            }
            #endregion

            #region 换装
            // Pooled objects can come back inactive, so the object is activated before its
            // components are reskinned and read.
            GameObject characterObject = ResourceManager.Instance.GetObjectFromPool("Prefab/Character/" + characterData.resourceFileName, true, 1, typeof(Character), false);
            characterObject.SetActive(true);
            // On the player team, the leader gets the weapon skin and other units get the skin
            // from their CharacterData. Opponents are reskinned only when npcData is given;
            // otherwise they keep the prefab's skin.
            if (teamType == TeamType.Player)
            {
                if (!characterData.Id.Equals("Player"))
                {
                    //下发不为null的characterData，NPCData是为Opponent设置的
                    ChangeSkin(characterObject, characterData);
                }
                else
                {
                    ChangeSkinForPlayer(characterObject);
                }
            }
            else
            {
                if (npcData != null)
                {
                    ChangeSkin(characterObject, npcData);
                }
            }
            #endregion

            #region 生成
            #region 抽取数据
            Character newCharacter = characterObject.GetComponent<Character>();

            // A BornConfig always wins over the rows. Otherwise Random.Range with int bounds
            // excludes its upper bound, so (0, 4) picks ground rows 0–3 and (0, 3) picks sky rows
            // 0–2, while Magic units always use row 0. A selfType that matches no case leaves the
            // position and name unchanged. Name example: with totalCount 5, the name becomes
            // "Player" + name + " - No.6".
            if (teamType == TeamType.Player)
            {
                switch (characterData.selfType)
                {
                    case CharacterType.Ground:
                    case CharacterType.Building:
                    case CharacterType.Base:
                        int groundIndex = Random.Range(0, 4);
                        //方便多人开发，场景类型不同，生成位置不同
                        if (bornConfig != null)
                        {
                            characterObject.transform.position = bornConfig.BornPosition;
                        }
                        else
                        {
                            characterObject.transform.position = new Vector3(groundBornPosition[groundIndex].x, groundBornPosition[groundIndex].y, 0);
                        }
                        characterObject.name = "Player" + characterData.name + " - No." + (totalCount + 1);
                        break;
                    case CharacterType.Sky:
                        int skyIndex = Random.Range(0, 3);
                        if (bornConfig != null)
                        {
                            characterObject.transform.position = bornConfig.BornPosition;
                        }
                        else
                        {
                            characterObject.transform.position = new Vector3(skyBornPosition[skyIndex].x, skyBornPosition[skyIndex].y, 0);
                        }
                        characterObject.name = "Player" + characterData.name + " - No." + (totalCount + 1);
                        break;

                    case CharacterType.Magic:
                        if (bornConfig != null)
                        {
                            characterObject.transform.position = bornConfig.BornPosition;
                        }
                        else
                        {
                            characterObject.transform.position = new Vector3(groundBornPosition[0].x, groundBornPosition[0].y, 0);
                        }
                        characterObject.name = "Player" + characterData.name + " - No." + (totalCount + 1);
                        break;
                }
                characterObject.layer = LayerMask.NameToLayer("Player");
                // A pooled instance may have served the opponent before.
                newCharacter.startFacingDirection = 1;
            }
            else
            {
                // The enemy side works the same way on the enemy-column slots: Random.Range(4, 8)
                // picks ground rows 4–7, Random.Range(3, 6) picks sky rows 3–5, and Magic units
                // use row 4.
                switch (characterData.selfType)
                {
                    case CharacterType.Ground:
                    case CharacterType.Building:
                    case CharacterType.Base:
                        int groundIndex = Random.Range(4, 8);
                        if (bornConfig != null)
                        {
                            characterObject.transform.position = bornConfig.BornPosition;
                        }
                        else
                        {
                            characterObject.transform.position = new Vector3(groundBornPosition[groundIndex].x, groundBornPosition[groundIndex].y, 0);
                        }
                        characterObject.name = "Enemy" + characterData.name + " - No." + (totalCount + 1);
                        break;
                    case CharacterType.Sky:
                        int skyIndex = Random.Range(3, 6);
                        if (bornConfig != null)
                        {
                            characterObject.transform.position = bornConfig.BornPosition;
                        }
                        else
                        {
                            characterObject.transform.position = new Vector3(skyBornPosition[skyIndex].x, skyBornPosition[skyIndex].y, 0);
                        }
                        characterObject.name = "Enemy" + characterData.name + " - No." + (totalCount + 1);
                        break;
                    case CharacterType.Magic:
                        if (bornConfig != null)
                        {
                            characterObject.transform.position = bornConfig.BornPosition;
                        }
                        else
                        {
                            characterObject.transform.position = new Vector3(groundBornPosition[4].x, groundBornPosition[4].y, 0);
                        }
                        characterObject.name = "Enemy" + characterData.name + " - No." + (totalCount + 1);
                        break;
                }
                // The layer and facing are set on both branches because the same pooled object can
                // serve either team.
                characterObject.layer = LayerMask.NameToLayer("Enemy");
                newCharacter.startFacingDirection = -1;
            }

            if (characterData.Id.Equals("Player"))
            {
                //也许 以后还会有其他的pve玩家阵营的角色。
                newCharacter.IsLeaderPlayer = true;
            }
            // BornPosition is recorded after placement, so it holds either the BornConfig position
            // or the chosen row.
            newCharacter.BornPosition = characterObject.transform.position;
            #endregion

            #region 确立队伍信息

            // A TeamType other than Player or Opponent joins neither list, so OnCharacterDead and
            // AllReturnIdle never reach that unit.
            if (teamType == TeamType.Player)
            {
                PlayerTeamList.Add(newCharacter);
            }
            else if (teamType == TeamType.Opponent)
            {
                OpponentTeamList.Add(newCharacter);
            }

            if (characterData.Id.Equals("Base"))
            {
                newCharacter.IsBase = true;
            }
            #endregion

            #region 初始化
            //数据初始化
            newCharacter.Initialize(teamType, characterData, CharacterState.IDLE_FIGHT, npcData);
            // The InstanceId is taken before the increment, so ids start at 0 and each name's
            // "No." suffix is InstanceId + 1.
            newCharacter.InstanceId = totalCount;

            totalCount++;
            #endregion 
            #endregion

            return newCharacter;
        }

        /// <summary>
        /// 生成单位行为
        /// </summary>
        public IEnumerator GenerateUnits(CharacterData characterData, TeamType teamType, NPCData npcData = null)
        {
            // Spawns characterData.count units, waiting bornGap seconds after each one, including
            // the last, at random rows since no BornConfig is passed. For example, count 3 with
            // bornGap 1 spawns at 0, 1 and 2 seconds and ends at 3 seconds. A count of 0 spawns
            // nothing.
            int count = 0;

            while (count < characterData.count)
            {
                GenerateOneUnit(characterData, teamType, npcData: npcData);
                yield return Yielders.GetWaitForSeconds(characterData.bornGap);
                count++;
            }
        }

        /// <summary>
        /// 玩家召唤：
        /// 玩家：战斗候补出兵容器（默认两个，可更改）
        /// 具体召唤逻辑上，由玩家点击并到冷却完成时就召唤出来，如果玩家不点击。则召唤容器中的单位没有冷却动作。
        /// </summary>
        public IEnumerator CallTeammate()
        {
            // Each frame, every candidate slot's timer drops by deltaTime. Once it falls below
            // zero, the slot spawns its unit at a random player row and the timer restarts at the
            // full CDTime, with no overshoot carried over. For example, CDTime 5 spawns about
            // every 5 seconds. The loop never ends by itself, so whoever starts it must stop it.
            while (true)
            {
                for (int i = 0; i < TeammateContainer.Count; i++)
                {
                    TeammateContainer[i].nextGap -= Time.deltaTime;
                    if (TeammateContainer[i].nextGap < 0)
                    {
                        GenerateOneUnit(StrategyGameData.Instance.characterDataConfig.characterDataDictionary[TeammateContainer[i].Id], TeamType.Player);
                        TeammateContainer[i].nextGap = characterDataDictionary[TeammateContainer[i].Id].CDTime;
                    }
                }
                yield return null;
            }
        }

        /// <summary>
        /// 敌方召唤：
        /// 敌方：短兵出兵容器 或 远兵出兵容器（短兵和远兵可以为同一种），
        /// 短兵即出兵速度更快，血量更少的单位。瞬间生成用需要布阵点就是用短兵。
        /// 远兵即出兵速度更多，血量更多的单位，第二波及后续的召唤过程是：出兵 冷却 出兵。用来去完成为了视觉效果而布阵。
        /// 无尽模式的循环出兵容器是用来继续支持第一次出兵行为召唤的
        /// </summary>
        public IEnumerator CallOpponent()
        {
            // In both modes each queue entry maps NPC id to NPCData to characterId to
            // CharacterData. It starts its wave in its own GenerateUnits coroutine and then waits
            // its nextGap before the next entry, so waves can overlap. In Stage mode, after the
            // init queue, a non-empty loop queue repeats forever; an empty one ends the coroutine.
            // Modes other than Stage and Endless spawn nothing.
            yield return Yielders.GetWaitForSeconds(0.2f);
            if (StrategyGameData.Instance.currentGameMode == GameMode.Stage)
            {
                for (int i = 0; i < OpponentContainer_Init.Count; ++i)
                {
                    StartCoroutine(GenerateUnits(characterDataDictionary[npcDataDictionary[OpponentContainer_Init[i].Id].characterId], TeamType.Opponent, npcDataDictionary[OpponentContainer_Init[i].Id]));
                    yield return Yielders.GetWaitForSeconds(OpponentContainer_Init[i].nextGap);
                }

                if (OpponentContainer_Loop.Count > 0)
                {
                    while (true)
                    {
                        for (int i = 0; i < OpponentContainer_Loop.Count; i++)
                        {
                            StartCoroutine(GenerateUnits(characterDataDictionary[npcDataDictionary[OpponentContainer_Loop[i].Id].characterId], TeamType.Opponent, npcDataDictionary[OpponentContainer_Loop[i].Id]));
                            yield return Yielders.GetWaitForSeconds(OpponentContainer_Loop[i].nextGap);
                        }
                    }
                }
            }


            if (StrategyGameData.Instance.currentGameMode == GameMode.Endless)
            {
                for (int i = 0; i < OpponentContainer_Init.Count; ++i)
                {
                    // In Endless mode each queued id is shifted by the round number: for example,
                    // id "1001" in round 2 becomes "1003". The ids must therefore parse as
                    // integers, and the shifted id must exist in the NPC table.
                    StartCoroutine(GenerateUnits(characterDataDictionary[npcDataDictionary[(int.Parse(OpponentContainer_Init[i].Id) + Endless_Round).ToString()].characterId], TeamType.Opponent, npcDataDictionary[(int.Parse(OpponentContainer_Init[i].Id) + Endless_Round).ToString()]));
                    yield return Yielders.GetWaitForSeconds(OpponentContainer_Init[i].nextGap);
                }

                if (OpponentContainer_Loop.Count > 0)
                {
                    // With the counter reset by InstallEnemy, the loop queue runs twice
                    // (EndlessRepeatTimes 0 and 1) before the round ends.
                    while (EndlessRepeatTimes < 2)
                    {
                        for (int i = 0; i < OpponentContainer_Loop.Count; i++)
                        {
                            StartCoroutine(GenerateUnits(characterDataDictionary[npcDataDictionary[(int.Parse(OpponentContainer_Loop[i].Id) + Endless_Round).ToString()].characterId], TeamType.Opponent, npcDataDictionary[(int.Parse(OpponentContainer_Loop[i].Id) + Endless_Round).ToString()]));
                            yield return Yielders.GetWaitForSeconds(OpponentContainer_Loop[i].nextGap);
                        }
                        EndlessRepeatTimes++;
                    }
                }
                // InstallEnemy picks a new random stage and moves to the next round. A fresh
                // CallOpponent is then started unless the game has ended, so Endless waves
                // continue round after round.
                InstallEnemy();
                StopCoroutine(CallOpponent());
                if (!FightSceneManager.Instance.GameEnd)
                {
                    StartCoroutine(CallOpponent());
                }
            }

        }

        #endregion

        #region 容器处理
        /// <summary>
        /// 安装己方出兵容器
        /// </summary>
        private void InstallPlayer()
        {
            // Rebuilds the candidate slots from the saved id array. If the first saved entry is an
            // empty string, the container stays empty. Each slot starts at its full CDTime, so its
            // first spawn waits one cooldown. Duplicate ids get separate slots with their own
            // timers, and every id must be in characterDataDictionary.
            TeammateContainer.Clear();
            string[] strArray = PlayerPrefsX.GetStringArray(KeyCenter.FightCandidateConfigKey);
            if (strArray[0].Equals(string.Empty))
            {
                return;
            }
            for (int i = 0; i < strArray.Length; i++)
            {
                CharacterUnit unit = new CharacterUnit();
                unit.Id = strArray[i];
                unit.nextGap = characterDataDictionary[strArray[i]].CDTime;
                TeammateContainer.Add(unit);
            }
        }

        /// <summary>
        /// 安装敌方出兵容器
        /// </summary>
        private void InstallEnemy()
        {
            // Resets the loop counter and raises Endless_Round until it reaches Endlless_MaxLevel,
            // after which it stays there; with a cap of 39, rounds go 0 through 39. It then swaps
            // both spawn queues for those of a random endless stage.
            EndlessRepeatTimes = 0;
            if (Endless_Round < Endlless_MaxLevel)//1代的真实关数是40关，这个40是作为决定数值增幅值的上限。
            {
                Endless_Round++;
            }
            StageData stageData = StrategyGameData.Instance.stageDataConfig.stageDataDictionary[
                StrategyGameData.Instance.stageDataConfig.RandomAEndlessStage()];
            OpponentContainer_Init = stageData.opponentunitList_Init;
            OpponentContainer_Loop = stageData.opponentunitList_Loop;
            Debug.Log("随机到" + stageData.id);
        }
        #endregion

        #region 兵权转移
        /// <summary>
        /// 当兵死亡（甚至基地即将死亡）发出事件，从兵容器管理器的清单中移除
        /// </summary>
        private void OnCharacterDead(object sender, System.EventArgs e)
        {
            // The sender must be the dying Character and e must be a DeathEventArgs, otherwise the
            // casts throw. Remove matches by reference and does nothing if the unit is not in the
            // list.
            DeathEventArgs args = (DeathEventArgs)e;
            if (args.TeamType == TeamType.Opponent)
            {
                OpponentTeamList.Remove((Character)sender);
            }
            else if (args.TeamType == TeamType.Player)
            {
                PlayerTeamList.Remove((Character)sender);
            }
        }

        /// <summary>
        /// 使所有士兵返回闲置状态
        /// </summary>
        public void AllReturnIdle()
        {
            #region 转闲置
            // Sets every unit on both team lists to IDLE_FREE. It needs Init to have created the
            // lists.
            for (int i = 0; i < PlayerTeamList.Count; i++)
            {
                PlayerTeamList[i].State = CharacterState.IDLE_FREE;
            }
            for (int i = 0; i < OpponentTeamList.Count; i++)
            {
                OpponentTeamList[i].State = CharacterState.IDLE_FREE;
            }
            #endregion
        }
        #endregion
    }
}
