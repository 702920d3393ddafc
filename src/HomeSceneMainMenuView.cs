/*
 * Drives the home screen's main menu. Init caches the child buttons, labels and images by fixed
 * hierarchy paths, picks text or image captions by language and hides buttons whose offers are
 * already used up, and Register wires each button to push a new context onto the ContextManager
 * stack. OnEnter builds a display copy of the player wearing the current weapon and may then push
 * a follow-up screen chosen by HomeSceneManager's entry mode. OnPause and OnResume flip
 * isStopRaycast, and OnResume rebuilds the player or reskins the tower only when the profile's
 * weapon or equip has changed. OnEnter relies on fields that Init sets, so InitOnce has to have
 * run first.
 */
using System.Collections.Generic;
using DG.Tweening;
using Spine;
using Spine.Unity;
using UnityEngine;
using UnityEngine.UI;
using ZendaRa;
using ZendaRa.StrategyGameKit;

public class HomeSceneMainMenuView : BaseView
{
    /// <summary>
    /// Points at the live menu. It is set in Awake and cleared in OnDestroy, so it is null whenever
    /// no menu exists.
    /// </summary>
    public static HomeSceneMainMenuView Instance;

    private List<CharacterData> characterDataList;

    /// <summary>
    /// 状态设置界面按钮
    /// </summary>
    private Button settingBtn;

    /// <summary>
    /// 弹出商店界面按钮-钻石
    /// </summary>
    private Button diamondBtn;

    /// <summary>
    /// 签到按钮
    /// </summary>
    private Button signinBtn;

    /// <summary>
    /// 开始游戏按钮
    /// </summary>
    private Button playBtn;

    /// <summary>
    /// 活动界面按钮
    /// </summary>
    private Button acitivityBtn;

    /// <summary>
    /// 首次购买界面
    /// </summary>
    private Button firstPurchaseBtn;

    /// <summary>
    /// 战斗出击界面
    /// </summary>
    private Button fightCharacterSelectBtn;

    /// <summary>
    /// The current ids are re-read from the profile on resume. The original ids record what the
    /// shown player and tower were last built from. Init starts both pairs equal, so OnResume
    /// reacts only to a real change.
    /// </summary>
    private string currentWeaponId;
    private string currentEquipId;
    private string originalWeaponId;
    private string originalEquipId;
    /// <summary>
    /// Holds the instantiated display player, so OnResume can destroy it before building a
    /// replacement.
    /// </summary>
    GameObject obj;

    /// <summary>
    /// 红点
    /// </summary>
    GameObject redPointObj;

    /// <summary>
    /// 观看广告获取金币
    /// </summary>
    private Button adsRewardBtn;

    /// <summary>
    /// 游戏界面文字表现层
    /// </summary>
    private Text diamondText;

    /// <summary>
    /// 游戏界面文字表现层
    /// </summary>
    private Text playText;

    /// <summary>
    /// 游戏界面文字表现层
    /// </summary>
    private Text acitivityText;

    /// <summary>
    /// 游戏界面文字表现层
    /// </summary>
    private Text fightCharacterSelectText;

    /// <summary>
    /// 游戏界面文字表现层
    /// </summary>
    private Text settingText;

    /// <summary>
    /// 游戏界面文字表现层
    /// </summary>
    private Text signinText;

    /// <summary>
    /// 游戏界面文字表现层
    /// </summary>
    private Text firstBuyText;

    /// <summary>
    /// 游戏界面文字表现层
    /// </summary>
    private Text adsRewardText;

    /// <summary>
    /// 图片英文版显示
    /// </summary>
    private GameObject diamondImg;

    /// <summary>
    /// 图片英文版显示
    /// </summary>
    private GameObject playImg;

    /// <summary>
    /// 图片英文版显示
    /// </summary>
    private GameObject acitivityImg;

    /// <summary>
    /// 图片英文版显示
    /// </summary>
    private GameObject fightCharacterSelectImg;

    /// <summary>
    /// 图片英文版显示
    /// </summary>
    private GameObject settingImg;

    /// <summary>
    /// 图片英文版显示
    /// </summary>
    private GameObject signinImg;

    /// <summary>
    /// 图片英文版显示
    /// </summary>
    private GameObject firstBuyImg;

    /// <summary>
    /// 图片英文版显示
    /// </summary>
    private GameObject adsRewardImg;

    /// <summary>
    /// Set true in OnPause and false in OnEnter and OnResume, so it marks when another context
    /// covers the menu.
    /// </summary>
    [HideInInspector]
    public bool isStopRaycast;

    /// <summary>
    /// Tower shows the sprite of the equipped item, and playerEquipSpriteArray is the pool that is
    /// searched by sprite name to find it.
    /// </summary>
    SpriteRenderer Tower;
    Sprite[] playerEquipSpriteArray;

    /// <summary>
    /// Subscribing while enabled and unsubscribing in OnDisable stops the event manager from
    /// calling this view once it is disabled or destroyed.
    /// </summary>
    private void OnEnable()
    {
        Singleton<XJEventManager>.Instance.AddListener(XJEventType.DAILYGIFT_END, OnDaliyGiftEnd);
        Singleton<XJEventManager>.Instance.AddListener(XJEventType.UNLOCK_REDPOINT, OnUnlockCharacterDisplayRedPoint);
    }

    private void OnDisable()
    {
        Singleton<XJEventManager>.Instance.RemoveListener(XJEventType.DAILYGIFT_END, OnDaliyGiftEnd);
        Singleton<XJEventManager>.Instance.RemoveListener(XJEventType.UNLOCK_REDPOINT, OnUnlockCharacterDisplayRedPoint);
    }

    private void Awake()
    {
        Instance = this;
    }

    private void OnDestroy()
    {
        Instance = null;
    }

    /// <summary>
    /// Init must run before Register, because Register adds listeners to the buttons that Init
    /// looks up.
    /// </summary>
    public override void InitOnce()
    {
        Init();
        Register();
    }

    private void Init()
    {
        // Each path is tied to the prefab's hierarchy. If a child is renamed or missing, Find
        // returns null and the chained GetComponent call throws.
        adsRewardBtn = transform.Find("adsReward/Button").GetComponent<Button>();
        settingBtn = transform.Find("btn_setting").GetComponent<Button>();
        diamondBtn = transform.Find("shop").GetComponent<Button>();
        signinBtn = transform.Find("signin").GetComponent<Button>();
        playBtn = transform.Find("play").GetComponent<Button>();
        firstPurchaseBtn = transform.Find("FirstBuy").GetComponent<Button>();
        acitivityBtn = transform.Find("activity").GetComponent<Button>();
        fightCharacterSelectBtn = transform.Find("embattle").GetComponent<Button>();
        diamondText = transform.Find("shop/Text").GetComponent<Text>();
        playText = transform.Find("play/Text").GetComponent<Text>();
        acitivityText = transform.Find("activity/Text").GetComponent<Text>();
        fightCharacterSelectText = transform.Find("embattle/Text").GetComponent<Text>();
        settingText = transform.Find("btn_setting/Text").GetComponent<Text>();
        signinText = transform.Find("signin/Text").GetComponent<Text>();
        firstBuyText = transform.Find("FirstBuy/Text").GetComponent<Text>();
        adsRewardText = transform.Find("adsReward/Text").GetComponent<Text>();
        diamondImg = transform.Find("shop/Image").gameObject;
        playImg = transform.Find("play/Image").gameObject;
        acitivityImg = transform.Find("activity/Image").gameObject;
        fightCharacterSelectImg = transform.Find("embattle/Image").gameObject;
        redPointObj = transform.Find("embattle/redpoint").gameObject;
        settingImg = transform.Find("btn_setting/Image").gameObject;
        signinImg = transform.Find("signin/Image").gameObject;
        firstBuyImg = transform.Find("FirstBuy/Image").gameObject;
        adsRewardImg = transform.Find("adsReward/Image").gameObject;
        currentWeaponId = StrategyGameData.Instance.profile.WeaponId;
        currentEquipId = StrategyGameData.Instance.profile.EquipId;
        originalWeaponId = currentWeaponId;
        originalEquipId = currentEquipId;
        // English shows each button's image caption and Chinese shows its text caption. Any other
        // language leaves both as the prefab set them.
        switch (LTLocalization.LanguageType)
        {
            case LanguageType.EN:
                diamondText.gameObject.SetActive(false);
                diamondImg.SetActive(true);
                acitivityText.gameObject.SetActive(false);
                acitivityImg.SetActive(true);
                fightCharacterSelectText.gameObject.SetActive(false);
                fightCharacterSelectImg.SetActive(true);
                playText.gameObject.SetActive(false);
                playImg.SetActive(true);
                settingText.gameObject.SetActive(false);
                settingImg.SetActive(true);
                signinText.gameObject.SetActive(false);
                signinImg.SetActive(true);
                firstBuyText.gameObject.SetActive(false);
                firstBuyImg.SetActive(true);
                adsRewardText.gameObject.SetActive(false);
                adsRewardImg.SetActive(true);
                break;
            case LanguageType.CN:
                diamondText.gameObject.SetActive(true);
                diamondImg.SetActive(false);
                acitivityText.gameObject.SetActive(true);
                acitivityImg.SetActive(false);
                fightCharacterSelectText.gameObject.SetActive(true);
                fightCharacterSelectImg.SetActive(false);
                playText.gameObject.SetActive(true);
                playImg.SetActive(false);
                settingText.gameObject.SetActive(true);
                settingImg.SetActive(false);
                signinText.gameObject.SetActive(true);
                signinImg.SetActive(false);
                firstBuyText.gameObject.SetActive(true);
                firstBuyImg.SetActive(false);
                adsRewardText.gameObject.SetActive(true);
                adsRewardImg.SetActive(false);
                break;
        }

        playerEquipSpriteArray = WiardGameData.Instance.UISpriteArray.EquipSprites;
        // GameObject.Find searches the whole scene and finds only active objects. The background
        // must therefore already be in the scene and active under bg(Clone) when Init runs.
        Tower = GameObject.Find("bg(Clone)/ground/ta").GetComponent<SpriteRenderer>();

        int equipType = int.Parse(currentEquipId.Substring(currentEquipId.Length - 1));
        // The equip's configured sprite name is matched against the pool by name. With no match
        // the tower keeps its current sprite, and with several matches the last one wins because
        // the loop never stops early.
        string spriteName = StrategyGameData.Instance.equipConfig.equipDataDictionary[currentEquipId].equipSpriteName;
        for (int i = 0; i < playerEquipSpriteArray.Length; i++)
        {
            if (spriteName == playerEquipSpriteArray[i].name)
            {
                Tower.sprite = playerEquipSpriteArray[i];
            }
        }

        // The sign-in button stays hidden once the saved flag equals 1. OnDaliyGiftEnd also hides
        // it when the daily gift ends during this session.
        if (PlayerPrefs.HasKey("dailygiftend") && PlayerPrefs.GetInt("dailygiftend") == 1)
        {
            signinBtn.gameObject.SetActive(false);
        }

        // Only the key's presence counts here, whatever value it holds.
        if (PlayerPrefs.HasKey(KeyCenter.FIRST_PURCHASE_IS_OVER))
        {
            firstPurchaseBtn.gameObject.SetActive(false);
        }
    }

    private void Register()
    {
        // The activity button is handled by OnClickGold, which pushes AcitivityContext.
        settingBtn.onClick.AddListener(OnClickSetting);
        diamondBtn.onClick.AddListener(OnClickDiamond);
        signinBtn.onClick.AddListener(OnClickSignin);
        playBtn.onClick.AddListener(OnClickPlay);
        acitivityBtn.onClick.AddListener(OnClickGold);
        firstPurchaseBtn.onClick.AddListener(OnClickFirstPurchase);
        fightCharacterSelectBtn.onClick.AddListener(OnClickFightCharacterSelect);
        adsRewardBtn.onClick.AddListener(OnClickAdsReward);
    }

    /// <summary>
    /// Every click handler plays the same click tone and then pushes a new context onto the
    /// ContextManager stack.
    /// </summary>
    private void OnClickSetting()
    {
        AudioManager.Instance.PlayTone("UI_Click");
        Singleton<ContextManager>.Instance.Push(new SettingContext());
    }

    private void OnClickDiamond()
    {
        AudioManager.Instance.PlayTone("UI_Click");
        Singleton<ContextManager>.Instance.Push(new BuyCoinContext());
    }

    private void OnClickGold()
    {
        AudioManager.Instance.PlayTone("UI_Click");
        Singleton<ContextManager>.Instance.Push(new AcitivityContext());
    }

    private void OnClickSignin()
    {
        AudioManager.Instance.PlayTone("UI_Click");
        Singleton<ContextManager>.Instance.Push(new SignContext());
    }

    private void OnClickPlay()
    {
        AudioManager.Instance.PlayTone("UI_Click");
        Singleton<ContextManager>.Instance.Push(new ChooseContext());
    }

    private void OnClickFirstPurchase()
    {
        AudioManager.Instance.PlayTone("UI_Click");
        Singleton<ContextManager>.Instance.Push(new FirstPurchaseContext());
    }

    private void OnClickFightCharacterSelect()
    {
        AudioManager.Instance.PlayTone("UI_Click");
        Singleton<ContextManager>.Instance.Push(new FightCharacterSelectContext());
    }

    private void OnClickAdsReward()
    {
        AudioManager.Instance.PlayTone("UI_Click");
        Singleton<ContextManager>.Instance.Push(new AdsRewardContext());
    }

    /// <summary>
    /// Builds the display player first. Then, based on the entry mode HomeSceneManager recorded, it
    /// may push a screen at once: ChooseModeView and HomeView_Map both lead to ChooseContext,
    /// HomeView_Character opens player information, and plain HomeView stays on the menu.
    /// </summary>
    public override void OnEnter(BaseContext context)
    {
        base.OnEnter(context);
        isStopRaycast=false;
        GeneratePlayer();

        switch(HomeSceneManager.enterHomeSceneMode)
        {
            case EnterHomeSceneMode.ChooseModeView:
                Singleton<ContextManager>.Instance.Push(new ChooseContext());
                break;
            case EnterHomeSceneMode.HomeView_Character:
                Singleton<ContextManager>.Instance.Push(new PlayerInformationContext());
                break;
            case EnterHomeSceneMode.HomeView:
                break;
            case EnterHomeSceneMode.HomeView_Map:
                Singleton<ContextManager>.Instance.Push(new ChooseContext());
                break;
        }
        // Refreshes the ad-reward group on every entry, and OnResume does the same on return.
        AdsReward();
    }

    public override void OnExit(BaseContext context)
    {
        base.OnExit(context);
    }

    /// <summary>
    /// Marks the menu as covered and clears the red point that UNLOCK_REDPOINT showed, so the badge
    /// is dismissed once any screen opens over the menu.
    /// </summary>
    public override void OnPause(BaseContext context)
    {
        base.OnPause(context);
        isStopRaycast = true;
        if (redPointObj.activeSelf)
        {
            redPointObj.SetActive(false);
        }
    }
    /// <summary>
    /// Re-reads the profile on return, so a weapon or equip changed while the menu was paused is
    /// picked up by the checks below.
    /// </summary>
    public override void OnResume(BaseContext context)
    {
        base.OnResume(context);
        isStopRaycast=false;
        currentWeaponId = StrategyGameData.Instance.profile.WeaponId;
        currentEquipId = StrategyGameData.Instance.profile.EquipId;
        // Compares against the weapon the hero last wore, so it is rebuilt only when that changed.
        if (originalWeaponId != currentWeaponId)
        {
            // Destroy takes effect at the end of the frame, so the old and new display players
            // both exist until then. GeneratePlayer then points obj at the new one.
            Destroy(obj);
            GeneratePlayer();
            originalWeaponId = currentWeaponId;
        }

        // The same lookup as in Init; the tower sprite is reapplied only when the equip differs
        // from the one the tower shows.
        if (originalEquipId != currentEquipId)
        {
            int equipType = int.Parse(currentEquipId.Substring(currentEquipId.Length - 1));
            string spriteName = StrategyGameData.Instance.equipConfig.equipDataDictionary[currentEquipId].equipSpriteName;
            for (int i = 0; i < playerEquipSpriteArray.Length; i++)
            {
                if (spriteName == playerEquipSpriteArray[i].name)
                {
                    Tower.sprite = playerEquipSpriteArray[i];
                }
            }
            originalEquipId = currentEquipId;
        }

        // 如果是第一次充值弹出游戏界面返回的话，不让再出现
        if (PlayerPrefs.HasKey(KeyCenter.FIRST_PURCHASE_IS_OVER))
        {
            firstPurchaseBtn.gameObject.SetActive(false);
        }

        AdsReward();
    }

    /// <summary>
    /// Shows the ad-reward group (the button's parent, with its label and image) once at least the
    /// refresh interval has passed since the saved stamp, and hides it otherwise. For example, with
    /// time 1000, a stamp of 400 and a refresh of 600, the difference of 600 meets the limit and
    /// the group shows; at 999 it would hide. If no stamp is saved, the group is left as it is.
    /// </summary>
    void AdsReward()
    {
        // 观看广告获取金币
        int time = TimeManager.Instance.TimeStamp;
        // The interval is read from the global config entry keyed 116 and cut to an int. time and
        // the saved stamp have to be in the same unit as this value.
        int refresh = (int)StrategyGameData.Instance.globalDataConfig.globalDataDictionary["116"].value;
        if (PlayerPrefs.HasKey("stampKey"))
        {
            if (time - PlayerPrefs.GetInt("stampKey") >= refresh)
            {
                adsRewardBtn.transform.parent.gameObject.SetActive(true);
            }
            else
            {
                adsRewardBtn.transform.parent.gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Hides the sign-in button as soon as the daily-gift event fires, without waiting for the next
    /// Init.
    /// </summary>
    public void OnDaliyGiftEnd(object sender, System.EventArgs args)
    {
        signinBtn.gameObject.SetActive(false);
    }

    /// <summary>
    /// Shows the red point on the embattle button until the next OnPause hides it.
    /// </summary>
    public void OnUnlockCharacterDisplayRedPoint(object sender, System.EventArgs args)
    {
        redPointObj.SetActive(true);
    }

    private void Update()
    {
        // The loading flag uses up one frame: it is reset and this frame's Escape handling is
        // skipped.
        if (HomeSceneManager.isLodingClickEsc)
        {
            HomeSceneManager.isLodingClickEsc = false;
            return;
        }

        // Escape is ignored while a guide is on screen. The quit dialog is pushed only when none
        // is open, so repeated presses never stack dialogs, but each press still plays the click
        // tone.
        if (GuideView_.Instance != null)
        {
            return;
        }
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            AudioManager.Instance.PlayTone("UI_Click");

            if(QuitGameView.Instance == null)
            {
                Singleton<ContextManager>.Instance.Push(new QuitGameContext());
            }

        }
    }

    /// <summary>
    /// Builds a copy of the battle player prefab that is only for display. The skin is set on the
    /// loaded prefab before Instantiate, so the clone starts in the current weapon's skin. The
    /// clone is then placed, scaled, drawn on the Background layer in its idle animation, and
    /// stripped of its combat, AI and movement components and its collider box.
    /// </summary>
    void GeneratePlayer()
    {
        GameObject g_character = Resources.Load("Prefab/Character/Player") as GameObject;

        string currentWeaponSpriteName = StrategyGameData.Instance.weaponConfig.weaponDataDictionary[currentWeaponId].WeaponSpriteName;

        // Both skeletons get the same skin so the bone-follow part matches the body.
        // currentWeaponId must be a key in weaponDataDictionary, or the lookup throws.
        g_character.transform.Find("Skeleton/BoneFollow").GetComponent<SkeletonAnimation>().initialSkinName = currentWeaponSpriteName;
        g_character.transform.Find("Skeleton").GetComponent<SkeletonAnimation>().initialSkinName = currentWeaponSpriteName;

        obj = Instantiate(g_character);
        obj.transform.position = new Vector3(2.8f, 1, 0);

        obj.transform.localScale = Vector3.one * 1.2f;

        obj.transform.Find("Skeleton").GetComponent<SkeletonAnimation>().AnimationName = "IDLE0";
        obj.transform.Find("Skeleton").GetComponent<MeshRenderer>().sortingLayerName = "Background";
        obj.transform.Find("Skeleton").GetComponent<MeshRenderer>().sortingOrder = 1;
        obj.transform.Find("Skeleton/BoneFollow").GetComponent<MeshRenderer>().sortingLayerName = "Background";
        obj.transform.Find("Skeleton/BoneFollow").GetComponent<MeshRenderer>().sortingOrder = 1;
        obj.transform.Find("Skeleton/Shadow").gameObject.SetActive(false);

        Destroy(obj.GetComponent<Freezemovement>());
        Destroy(obj.GetComponent<DizzyMovement>());
        Destroy(obj.GetComponent<PlayerAI>());
        Destroy(obj.GetComponent<Attacks_Player>());
        Destroy(obj.GetComponent<IdleMovement_Common>());
        Destroy(obj.GetComponent<DamageMovement_Common>());
        Destroy(obj.GetComponent<PlayerSkillController>());
        Destroy(obj.GetComponent<DeathMovement_Common>());
        Destroy(obj.GetComponent<GroundMovement_Mx100>());
        Destroy(obj.GetComponent<Character>());
        Destroy(obj.transform.Find("Collider").GetComponent<BoxCollider2D>());

        // CharacterSelectItem is added after the removals and is tagged as the Player item.
        obj.AddComponent<CharacterSelectItem>().Init(SelectItemType.Player);
        Character character = obj.GetComponent<Character>();
    }
}
