/*
 * Builds and runs a fight scene. In the test scene Init runs after the framework prefab reports a
 * successful load; otherwise it runs in Start. Init picks a background by game mode and adds
 * DropPackManager and EnemyFactory in endless mode. It then spawns both bases and the player
 * through CharacterLoader, using PointConfig[0] for main mode and [1] for endless. It pushes the
 * fight view context and starts the spawn and energy coroutines. OnCharacterDead, registered in
 * OnEnable, turns a base or leader death into a delayed win or loss event and posts it once
 * through GameEnd. InitForTest tears the fight down and reruns Init after half a second.
 */
using UnityEngine;
using System.Collections;
using ZendaRa.StrategyGameKit;
using Spine.Unity;
using Spine.Unity.Modules;
using System.Collections.Generic;
using ZendaRa;
using Debug = UnityEngine.Debug;

/// <summary>
/// Serializable so the PointConfig array can be edited in the inspector; Init reads element 0 for
/// main mode and element 1 for endless.
/// </summary>
[System.Serializable]
public class PointConfig
{
    [Header("配置备注")]
    public string ConfigName;
    [Header("友军出生点X")]
    public float PlayerBornPointX;
    [Header("敌军出生点X")]
    public float EnemyBornPointX;
    [Header("友军老家位置")]
    public Vector3 PlayerBasePosition;
    [Header("敌军老家位置")]
    public Vector3 EnemyBasePosition;
    [Header("主角位置")]
    public Vector3 MainPlayerPosition;
    [Header("移动范围 X最小值")]
    public float MoveRange_X_Min;
    [Header("移动范围 X最大值")]
    public float MoveRange_X_Max;
    [Header("击飞范围 Y最大值")]
    public float FlyRange_Y_Max;
    [Header("角色出生Y值起始偏移量")]
    public float CharacterBornOffsetY;
}

public class FightSceneManager : MonoBehaviour {

    /// <summary>
    /// Set in Awake and cleared in OnDestroy.
    /// </summary>
    public static FightSceneManager Instance;

    public bool ShowDebugLog;
    Coroutine Timecontinue;

    const float START_DELAY_TIME = 0f;
    const float NEXT_WAVE_WAIT_TIME = 4f;
    const float FIGHT_DELAY_TIME = 2.5f;

    /// <summary>
    /// Reset to 0 by Init in endless mode.
    /// </summary>
    public int EndlessTotalKills
    {
        get; set;
    }
    /// <summary>
    /// Guards the win and loss events so only the first deciding death posts one; Init sets it back
    /// to false.
    /// </summary>
    public bool GameEnd
    {
        get; set;
    }

    public Character Player
    {
        get; set;
    }

    public PointConfig[] PointConfig;
    /// <summary>
    /// Reset to 0 by Init and raised by GainEnergy up to energyMax.
    /// </summary>
    public float CurrentEnergy
    {
        get; set;
    }

    Dictionary<string, WeaponData> weaponDataDictionary;
    StrategyGameProfile profile;
    /// <summary>
    /// Energy per second, taken from the equipped weapon's MpRecoverSpeed.
    /// </summary>
    float energyGainSpeed;

	[HideInInspector]
	public Character PlayerBase;
	[HideInInspector]
	public Character EnemyBase;
	/// <summary>
	/// OnCharacterDead dereferences this without a null check when the player base dies.
	/// </summary>
	[HideInInspector]
	public Character MainPlayer;

	CameraMove cameraMove;

	string stageId;
	float energyMax;
    /// <summary>
    /// Counts every death this handler sees, bases and leaders included.
    /// </summary>
    int killCount;
    /// <summary>
    /// 当前的背景
    /// </summary>
    GameObject currentBG;

    void Awake()
    {
        Instance = this;
        // Empties ResourceManager's pool before this scene spawns anything.
        ResourceManager.Instance.ClearPool();
    }

    void Start() {

        // The test scene first creates the framework from a prefab, and Init waits for its load
        // callback.
        if (UnityEngine.SceneManagement.SceneManager.GetActiveScene().name.Equals("FightScene_Test"))
        {
            ZendaRa.ZendaRaFramework.Create("Prefab/Framework").loadEvent = LoadEventSuccess;
        }
        else
        {
            Init();
        }
    }


    void LoadEventSuccess(LoadEvenetType obj)
    {
        if (obj == LoadEvenetType.LOAD_SUCCESS)
        {
            // On NETWORK_TIMEOUT nothing happens, so Init never runs.
            Init();
        }
        else if (obj == LoadEvenetType.NETWORK_TIMEOUT)
        {
        }
    }

    private void OnDestroy()
    {
        Instance = null;
    }

    private void OnEnable()
    {
        Singleton<XJEventManager>.Instance.AddListener(XJEventType.CHARACTER_DEAD, OnCharacterDead);

        // Music errors are only logged, so the listener registered above stays in place.
        try
        {
            AudioManager.Instance.PlayMusic("fightbg");
        }
        catch (System.Exception e)
        {
            Debug.Log(e.Message);
        }
    }

    private void OnDisable()
    {
        AudioManager.Instance.StopMusic();
        Singleton<XJEventManager>.Instance.RemoveListener(XJEventType.CHARACTER_DEAD, OnCharacterDead);
        // An interstitial ad is requested every time this component is disabled.
        PluginManager.Instance.RequestInterstitial(AdsPosition.GameMiddle);
    }

    void Init() {

        // Character "110" is flagged as in the team before anything loads.
        StrategyGameData.Instance.characterDataConfig.characterDataDictionary["110"].InTeam = true;

        Resources.UnloadUnusedAssets();

        weaponDataDictionary = StrategyGameData.Instance.weaponConfig.weaponDataDictionary;
        profile = StrategyGameData.Instance.profile;

        // Throws if the profile's WeaponId has no weapon entry.
        energyGainSpeed = weaponDataDictionary[profile.WeaponId].MpRecoverSpeed;

        Transform RootBGParent = GameObject.FindWithTag("BGRoot").transform;     

        if (StrategyGameData.Instance.currentGameMode==GameMode.Main)
        {
            // Main mode picks one of two backgrounds with equal odds.
            if (Random.Range(0f,1f)<0.5f)
            {
                currentBG = Instantiate((GameObject)Resources.Load("Prefab/Background/MainMissionBG_1"), GameObject.FindWithTag("BGRoot").transform);

            }
            else
            {
                currentBG = Instantiate((GameObject)Resources.Load("Prefab/Background/MainMissionBG_2"), GameObject.FindWithTag("BGRoot").transform);
            }
        }
        else
        {

            // Endless mode only. Calling Init again keeps the one DropPackManager and EnemyFactory.
            if (!gameObject.HasComponent<DropPackManager>())
            {
                gameObject.AddComponent<DropPackManager>();
            }

            if (!gameObject.HasComponent<EnemyFactory>())
            {
                gameObject.AddComponent<EnemyFactory>();
            }

            currentBG = Instantiate((GameObject)Resources.Load("Prefab/Background/EndlessBG"), GameObject.FindWithTag("BGRoot").transform);

            EndlessTotalKills = 0;

        }

        // Stretches the background over its parent: anchors at 0 and 1, zero offsets, unit scale.
        var rect = currentBG.GetComponent<RectTransform>();

        rect.anchoredPosition = Vector3.zero;
        rect.anchorMax = Vector3.one;
        rect.anchorMin = Vector3.zero;
        rect.localScale = Vector3.one;
        rect.offsetMin = Vector3.zero;
        rect.offsetMax = Vector3.zero;
        currentBG.transform.localScale = Vector3.one;

        var charLoader = GetComponent<CharacterLoader>();
        // CharacterLoader must be on this same GameObject; otherwise GetComponent returns null.
        charLoader.Init(StrategyGameData.Instance.currentStageId);

        if (StrategyGameData.Instance.currentGameMode == GameMode.Main)
        {
            CharacterLoader.Instance.GenerateBase(TeamType.Player, PointConfig[0].PlayerBasePosition);
            CharacterLoader.Instance.GenerateBase(TeamType.Opponent, PointConfig[0].EnemyBasePosition);
            Player = charLoader.GeneratePlayer(PointConfig[0].MainPlayerPosition);
        }

        // Only Main and Endless spawn bases and a player; any other mode gets the endless
        // background but no characters.
        if (StrategyGameData.Instance.currentGameMode == GameMode.Endless)
        {
            CharacterLoader.Instance.GenerateBase(TeamType.Player, PointConfig[1].PlayerBasePosition);
            CharacterLoader.Instance.GenerateBase(TeamType.Opponent, PointConfig[1].EnemyBasePosition);
            Player = charLoader.GeneratePlayer(PointConfig[1].MainPlayerPosition);
        }

        Singleton<UIManager>.Instance.Init();
        Singleton<ContextManager>.Instance.Init();

        if (UnityEngine.SceneManagement.SceneManager.GetActiveScene().name.Equals("FightScene_Test"))
        {
            Singleton<ContextManager>.Instance.Push(new FightTestContext());
        }
        else
        {
            Singleton<ContextManager>.Instance.Push(new FightViewContext());
        }

        // These coroutines run on this component, so StopAllCoroutines in InitForTest stops them
        // too.
        StartCoroutine(charLoader.CallOpponent());
        StartCoroutine(charLoader.CallTeammate());

        CurrentEnergy = 0;

        // The energy cap comes from global data entry "110".
        energyMax = StrategyGameData.Instance.globalDataConfig.globalDataDictionary["110"].value;

        StartCoroutine(GainEnergy());
        GameEnd = false;
    }

    public void InitForTest()
    {
        KillAllCharacter();
        // The previous run stops and its background, bases and hero go, so that Init builds one fight.
        StopAllCoroutines();
        CharacterLoader.Instance.StopAllCoroutines();
        Destroy(currentBG);
        CharacterLoader.Instance.PlayerTeamList.ForEach(c => Destroy(c.gameObject));
        CharacterLoader.Instance.OpponentTeamList.ForEach(c => Destroy(c.gameObject));
        // Destroy takes effect at the end of the frame, so Init runs after a half-second wait,
        // once the old objects are gone.
        StartCoroutine(WaitInit());   
    }

    public void KillAllCharacter()
    {
        KillAllPlayer();
        KillAllOpponent();
    }


    /// <summary>
    /// Kills every member but the first and the leader.
    /// </summary>
    public void KillAllPlayer()
    {
        int playerTeamCount = CharacterLoader.Instance.PlayerTeamList.Count;
        //留下一个宝宝
        for (int i = 1; i < playerTeamCount; i++)
        {
            // With a list of 5 where index 2 is the leader, indices 1, 3 and 4 die.
            if (!CharacterLoader.Instance.PlayerTeamList[i].IsLeaderPlayer)
            {
                CharacterLoader.Instance.PlayerTeamList[i].State = CharacterState.DEAD;
            }
        }
    }

    public void KillAllOpponent()
    {
        int opponentTeamCount = CharacterLoader.Instance.OpponentTeamList.Count;
        //留下一个宝宝
        for (int i = 1; i < opponentTeamCount; i++)
        {
            // No leader check here; only index 0 is spared.
            CharacterLoader.Instance.OpponentTeamList[i].State = CharacterState.DEAD;
        }
    }

    IEnumerator WaitInit()
    {
        yield return Yielders.GetWaitForSeconds(0.5f);
        Init();
    }

    IEnumerator FightDelay()
    {
        yield return Yielders.GetWaitForSeconds(FIGHT_DELAY_TIME);
    }
    
    /// <summary>
    /// Adds energy at MpRecoverSpeed per second and caps it at energyMax, until InitForTest stops it.
    /// </summary>
    IEnumerator GainEnergy()
    {
        while (true)
        {
            // Scaled by deltaTime, so a rate of 10 adds about 0.17 per frame at 60 fps.
            CurrentEnergy += energyGainSpeed * Time.deltaTime;
            if (CurrentEnergy > energyMax)
            {
                CurrentEnergy = energyMax;
            }
            yield return null;
        }
    }

    void OnCharacterDead(object sender, System.EventArgs e) {
        // Any sender that is not a Character throws InvalidCastException.
        var deadChar = (Character)sender;

        if (deadChar.IsBase)
        {
            if (deadChar.TeamType == TeamType.Player)
            {
                if (!GameEnd)
                {
                    // The loss event fires after 1.5 s; meanwhile the hero's ragdoll is switched
                    // on and its root bone is flung up and to the left.
                    Singleton<XJEventManager>.Instance.PostNotificationDelay(XJEventType.GAME_FAIL, this, System.EventArgs.Empty, this, 1.5f);

                    MainPlayer.GetComponentInChildren<SkeletonRagdoll2D>().Apply();
                    MainPlayer.transform.FindDeepChild("bone").GetComponent<Rigidbody2D>().AddForce(new Vector2(-30000, 30000));
                }
                // Set even when the game was already over, so later base deaths post nothing.
                GameEnd = true;
            }

            if (deadChar.TeamType == TeamType.Opponent)
            {
                if (!GameEnd)
                {
                    Singleton<XJEventManager>.Instance.PostNotificationDelay(XJEventType.GAME_WIN, this, System.EventArgs.Empty, this, 1.5f);
                }
                GameEnd = true;
            }
        }
        else
        {
            // A leader dying away from the bases also ends the game as a loss.
            if (deadChar.IsLeaderPlayer)
            {
                if (!GameEnd)
                {
                    Singleton<XJEventManager>.Instance.PostNotificationDelay(XJEventType.GAME_FAIL, this, System.EventArgs.Empty, this, 1.5f);
                }
                GameEnd = true;
            }
        }

        killCount++;

        // Every 100th death also unloads unused assets.
        if (killCount%100==0)
        {
            Resources.UnloadUnusedAssets();
            Debug.Log("Resources.UnloadUnusedAssets执行");
        }
    }
}
