/*
 * A persistent root object that holds the data assets. Create instantiates its prefab once, Awake
 * keeps it across scene loads, and Start initialises the data and localization and then raises
 * loadEvent. Start runs after Create returns, so a caller can subscribe to loadEvent in between.
 */
using System;
using UnityEngine;
using ZendaRa.StrategyGameKit;

namespace ZendaRa
{
    /// <summary>
    /// 框架入口：跨场景常驻，加载数据与存档后发出加载事件
    /// </summary>
    public class ZendaRaFramework : MonoBehaviour
    {
        public static ZendaRaFramework Instance;

        /// <summary>
        /// 游戏数据资源
        /// </summary>
        public StrategyGameData strategyGameData;

        /// <summary>
        /// 界面美术资源
        /// </summary>
        public WiardGameData wiardGameData;

        /// <summary>
        /// 内购商品表
        /// </summary>
        public ZendaRaData zendaRaData;

        public Action<LoadEvenetType> loadEvent;

        /// <summary>
        /// 创建框架（已存在时返回现有的），加载在下一帧的 Start 中完成
        /// </summary>
        public static ZendaRaFramework Create(string resPath)
        {
            // A later call returns the existing instance without loading the prefab again.
            if (Instance == null)
            {
                GameObject go = Instantiate(Resources.Load<GameObject>(resPath));
                go.name = "ZendaRaFramework";
                Instance = go.GetComponent<ZendaRaFramework>();
            }
            return Instance;
        }

        void Awake()
        {
            // Awake already runs inside Instantiate, so Instance is set before Create assigns it.
            Instance = this;
            DontDestroyOnLoad(gameObject);
        }

        void Start()
        {
            strategyGameData.Init();
            wiardGameData.Init();
            zendaRaData.Init();
            LTLocalization.Init();
            Debug.Log("StrategyGameData loaded: " + strategyGameData.characterDataConfig.characterDataDictionary.Count + " characters, " + strategyGameData.stageDataConfig.stageDataList.Count + " stages");
            // Both events fire in the same frame, one right after the other, and subscribers added
            // after Start get neither.
            if (loadEvent != null)
            {
                loadEvent(LoadEvenetType.LOAD_SUCCESS);
                loadEvent(LoadEvenetType.READ_PROFILE_COMPLETE);
            }
        }
    }
}
