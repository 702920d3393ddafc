/*
 * A single asset that holds every config table plus the current mode and stage id, published
 * through the static Instance. Init runs the base initialization and assigns Instance. It then
 * calls the Init of the profile and of each sub-config in a fixed order, which turns the
 * serialized lists into id lookups and loads the fight candidates from PlayerPrefs.
 */
using LitJson;
using UnityEngine;
using System.Collections.Generic;

namespace ZendaRa.StrategyGameKit {
    public class StrategyGameData : XJScriptableObject
    {
        public static StrategyGameData Instance;

        public GameMode currentGameMode;
        /// <summary>
        /// 当前打关卡的Id，需要根据此关卡Id来与怪物数据表关联
        /// </summary>
        public string currentStageId;

        public StrategyGameProfile profile;

        public CharacterDataConfig characterDataConfig;
        [HideInInspector]
        public CharacterGrowDataConfig characterGrowDataConfig;
        public NPCConfig npcConfig;

        public WeaponConfig weaponConfig;

        public EquipConfig equipConfig;

        public DropPackageConfig dropPackageConfig;

        public StageDataConfig stageDataConfig;

        public AttackDataConfig attackDataConfig;

        public AIConfig aiConfig;

        /// <summary>
        /// Kept as a plain list; Init does not touch it.
        /// </summary>
        public List<SignInData> signInDataList;

        [Header("全局常量")]
        public GlobalDataConfig globalDataConfig;

        public RechargeDataConfig rechargeDataConfig;

        public Diamond2GoldDataConfig diamond2GoldDataConfig;

        public FirstPurchaseDataConfig firstPurchaseDataConfig;

        public FightCandidateConfig fightCandidateConfig;

        public EmbattleUnlockDataConfig embattleUnlockConfig;

        public SkillLevelDataConfig skillLevelConfig;

        public ChapterDataConfig chapterConfig;

        public GuideDataconfig guideDataConfig;


        public override void Init()
        {
            base.Init();
            // Instance is assigned before any sub-config Init runs, so code reached during those
            // calls sees this object. Tables later in the order are still unindexed at that point.
            Instance = this;
            // A null sub-config or an exception from one, such as a duplicate id, stops Init here
            // and leaves every later table without its dictionary.
            profile.Init();
            attackDataConfig.Init();
            stageDataConfig.Init();
            aiConfig.Init();
            globalDataConfig.Init();
            characterGrowDataConfig.Init();
            characterDataConfig.Init();
            npcConfig.Init();

            weaponConfig.Init();

            equipConfig.Init();
            dropPackageConfig.Init();
            firstPurchaseDataConfig.Init();
            diamond2GoldDataConfig.Init();

            rechargeDataConfig.Init();

            fightCandidateConfig.Init();

            embattleUnlockConfig.Init();

            skillLevelConfig.Init();

            chapterConfig.Init();

            guideDataConfig.Init();
        }

    }

    
}
