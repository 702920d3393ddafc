/*
 * Shows a stage's briefing popup. LevelInfoContext stores the chosen stage id in a static field,
 * and LevelInfoView copies that id once in InitOnce. The view then localizes its labels, fills in
 * the gold reward and enemy preview icons from the stage config, and wires the close, confirm and
 * start buttons. OnExit destroys the view object, while pause and resume only hide and show it.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

using ZendaRa;
using ZendaRa.StrategyGameKit;

public class LevelInfoContext : BaseContext
{
    // stageId
    public static string ID;

    /// <summary>
    /// ID is static and shared, so the parameterless constructor leaves it at whatever stage was
    /// last set.
    /// </summary>
    public LevelInfoContext() : base(Singleton<UIManager>.Instance.GetUIType("LevelInfo"))
    { }

    public LevelInfoContext(string id) : base(Singleton<UIManager>.Instance.GetUIType("LevelInfo"))
    { ID = id; }
}


public class LevelInfoView : BaseView
{
    private Text txt_title;
    private Text txt_reward;
    private Text txt_coinNum;
    private Text txt_challenge;
    private Text txt_describe;
    private Text txt_confirm;
    private Image img_enemy;

    private Button btn_close;
    private Button btn_confirm;
    private Button btn_startGame;
    private Transform enemies;

    /// <summary>
    /// Copied from LevelInfoContext.ID only in InitOnce, so every lookup here uses the stage that
    /// was current at that moment.
    /// </summary>
    private string ID;

    [SerializeField]
    private List<Transform> enemyTrans;

    public override void InitOnce()
    {
        base.InitOnce();
        ID = LevelInfoContext.ID;
        GetElements();
        AddListener();
        Refresh();
    }

    public override void OnEnter(BaseContext context)
    {
        base.OnEnter(context);
        this.gameObject.SetActive(true);

    }

    public override void OnExit(BaseContext context)
    {
        base.OnExit(context);
        Destroy(this.gameObject);
    }

    public override void OnPause(BaseContext context)
    {
        base.OnPause(context);
        this.gameObject.SetActive(false);
    }

    public override void OnResume(BaseContext context)
    {
        base.OnResume(context);
        this.gameObject.SetActive(true);
    }

    private void GetElements()
    {
        txt_title = transform.Find("bg/txt_title/").GetComponent<Text>();
        txt_reward = transform.Find("bg/txt_coin").GetComponent<Text>();
        txt_coinNum = transform.Find("bg/txt_coin/txt_coin").GetComponent<Text>();
        txt_challenge = transform.Find("bg/Button/Text").GetComponent<Text>();
        txt_describe = transform.Find("bg/img_describe/txt_describe").GetComponent<Text>();
        txt_confirm = transform.Find("bg/Button (1)/Text").GetComponent<Text>();

        btn_close = transform.Find("bg/btn_close").GetComponent<Button>();
        btn_startGame = transform.Find("bg/Button").GetComponent<Button>();
        btn_confirm = transform.Find("bg/Button (1)").GetComponent<Button>();

        enemies = transform.Find("bg/EnemyList");

        // Chooses the description font by language; any other language keeps the prefab's font.
        switch (LTLocalization.LanguageType)
        {
            case LanguageType.CN:
                txt_describe.font = Resources.Load<Font>("fonts/汉仪粗圆简");
                break;
            case LanguageType.EN:
                txt_describe.font = Resources.Load<Font>("fonts/Berlin Sans FB Demi");
                break;
        }

        txt_title.text = LTLocalization.GetText("1030");
        txt_reward.text = LTLocalization.GetText("1020");
        txt_confirm.text = LTLocalization.GetText("3");
        txt_challenge.text = LTLocalization.GetText("1022");

        // The description key is the stage id plus 2000, so stage id 1005 gives key 3005. An id
        // that is not a number makes Convert.ToInt32 throw.
        string id = StrategyGameData.Instance.stageDataConfig.stageDataDictionary[ID].id;
        id = (System.Convert.ToInt32(id) + 2000).ToString();
        txt_describe.text = LTLocalization.GetText(id);
    }

    private void AddListener()
    {
        btn_close.onClick.AddListener(OnClickClose);
        btn_startGame.onClick.AddListener(OnClickStartGame);
        btn_confirm.onClick.AddListener(OnClickConfirm);
    }

    private void OnClickClose()
    {
        AudioManager.Instance.PlayTone("UI_Click");
        Singleton<ContextManager>.Instance.Pop();
    }

    private void OnClickConfirm()
    {
        AudioManager.Instance.PlayTone("UI_Click");
        // Opens troop selection on top of this popup without closing it.
        Singleton<ContextManager>.Instance.Push(new FightCharacterSelectContext());
    }

    private void OnClickStartGame()
    {
        AudioManager.Instance.PlayTone("UI_Click");
        // The stage and the main-mission mode are stored on StrategyGameData before the fight
        // scene is requested.
        StrategyGameData.Instance.currentStageId = ID;
        StrategyGameData.Instance.currentGameMode = GameMode.MainMission;
        SMSceneManager.Instance.LoadScreen(SceneType.FIGHTSCENE);
    }


    private void Refresh()
    {
        txt_coinNum.text = StrategyGameData.Instance.stageDataConfig.stageDataDictionary[ID].goldAward.ToString();

        List<string> enemyIdList = StrategyGameData.Instance.stageDataConfig.stageDataDictionary[ID].stagePreviewList;
        // enemyTrans needs at least one slot per preview id. Each icon is chosen by the
        // character's position in characterDataList, so playerIconSprites must follow the same
        // order.
        for (int i = 0; i < enemyIdList.Count; i++)
        {
            Image img = enemyTrans[i].gameObject.AddComponent<Image>();
            int index = StrategyGameData.Instance.characterDataConfig.characterDataList.IndexOf(StrategyGameData.Instance.characterDataConfig.characterDataDictionary[enemyIdList[i]]);
            img.sprite = WiardGameData.Instance.UISpriteArray.playerIconSprites[index];
            img.SetNativeSize();


        }
    }

}
