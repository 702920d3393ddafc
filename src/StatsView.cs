/*
 * Shows a results panel. On first init it pauses game time, finds its child texts and button by
 * path, fills the localized labels and writes the rewards and kill count. The kill count from
 * FightSceneManager is compared with HighScore in PlayerPrefs, and a higher count is saved and
 * submitted through PluginManager. Time resumes either when the confirm button loads the home
 * scene or when the view exits, which also destroys its GameObject.
 */
using UnityEngine;
using UnityEngine.UI;
using ZendaRa;

public class StatsView : BaseView
{
    Text txt_title;
    Text txt_scoreTitle;
    Text txt_scoreCaption;
    Text txt_score;

    GameObject Img_title;

    Text txt_thisReward;
    Text txt_diamondReward;
    Text txt_coinReward;
    Text txt_makesure;
    Button btn_makeSure;

    /// <summary>
    /// 初始化一次
    /// </summary>
    public override void InitOnce()
    {
        base.InitOnce();
        // Pauses before anything else. OnExit and OnClickMakeSure each unpause.
        TimeManager.Instance.Pause();
        // Must run before AddListener and Refresh, which use the fields it fills.
        GetElements();

        AddListener();

        Refresh();
    }

    /// <summary>
    /// 在context进栈前调用(外界调用context.EnterUiState的话,会先调uiView.OnEnter,再分别调putFormer.OnExit和uiView.OnEnter)
    /// </summary>
    public override void OnEnter(BaseContext context)
    {
        base.OnEnter(context);
        gameObject.SetActive(true);
    }

    /// <summary>
    /// 在context出栈前调用
    /// </summary>
    public override void OnExit(BaseContext context)
    {
        base.OnExit(context);
        TimeManager.Instance.UnPause();
        // The view destroys itself on exit rather than being hidden.
        GameObject.Destroy(this.gameObject);
    }

    /// <summary>
    /// 在栈顶context进栈前先调用OnPause
    /// </summary>
    /// <param name="context"></param>
    public override void OnPause(BaseContext context)
    {
        base.OnPause(context);
    }

    /// <summary>
    /// 在栈顶context出栈前先调用OnResume
    /// </summary>
    /// <param name="context"></param>
    public override void OnResume(BaseContext context)
    {
        base.OnResume(context);
    }

    void GetElements()
    {
        // These paths must match the prefab's hierarchy: if one is missing, Find returns null and
        // the next call throws.
        Img_title = transform.Find("bg/img_title/Image").gameObject;
        txt_title = transform.Find("bg/img_title/txt_title").GetComponent<Text>();
        txt_title.text = LTLocalization.GetText("1026");

        txt_scoreTitle = transform.Find("bg/txt_scoretitle").GetComponent<Text>();
        txt_scoreTitle.text = LTLocalization.GetText("1027");

        txt_scoreCaption = transform.Find("bg/txt_scoretitle/txt_haha").GetComponent<Text>();
        txt_scoreCaption.text = LTLocalization.GetText("1029");
        txt_score = transform.Find("bg/txt_scoretitle/txt_score").GetComponent<Text>();

        txt_thisReward = transform.Find("bg/img_reward/txt_title").GetComponent<Text>();
        txt_thisReward.text = LTLocalization.GetText("1028");
        txt_diamondReward = transform.Find("bg/img_reward/img_diamond/Text").GetComponent<Text>();
        txt_coinReward = transform.Find("bg/img_reward/img_coin/Text").GetComponent<Text>();

        txt_makesure = transform.Find("bg/btn_makesure/Text").GetComponent<Text>();

        btn_makeSure = transform.Find("bg/btn_makesure").GetComponent<Button>();
        btn_makeSure.gameObject.transform.Find("Text").GetComponent<Text>().text = LTLocalization.GetText("1018");

        AudioManager.Instance.PlayTone("shengli");

        // CN shows the text title and EN shows the image title. Any other language leaves both as
        // the prefab set them.
        switch (LTLocalization.LanguageType)
        {
            case LanguageType.CN:
                txt_title.gameObject.SetActive(true);
                Img_title.gameObject.SetActive(false);
                break;
            case LanguageType.EN:
                txt_title.gameObject.SetActive(false);
                Img_title.gameObject.SetActive(true);
                break;
        }
    }

    void AddListener()
    {
        btn_makeSure.onClick.AddListener(OnClickMakeSure);
    }

    void OnClickMakeSure()
    {
        AudioManager.Instance.PlayTone("UI_Click");
        // Statistics are sent and time is unpaused before the home scene loads.
        PluginManager.Instance.GameStatiscsData();
        TimeManager.Instance.UnPause();
        SMSceneManager.Instance.LoadScreen(SceneType.HOMESCENE);
    }

    void Refresh()
    {
        txt_diamondReward.text =  DropPackManager.Instance.GetTotalDiamond().ToString();
        txt_coinReward.text = DropPackManager.Instance.GetTotalGold().ToString();

        if (!PlayerPrefs.HasKey("HighScore"))
        {
            PlayerPrefs.SetInt("HighScore", 0);
        }
        int nHighScore = 0;
        // Example: 37 kills against a stored 25 saves and submits 37; 20 kills leaves the stored
        // value unchanged.
        if (FightSceneManager.Instance.EndlessTotalKills > PlayerPrefs.GetInt("HighScore"))
        {
            nHighScore = FightSceneManager.Instance.EndlessTotalKills;
            PlayerPrefs.SetInt("HighScore", nHighScore);
            PluginManager.Instance.SubmitScore(nHighScore);
            txt_scoreCaption.text = LTLocalization.GetText("1029");
        }
        else
        {
            nHighScore = PlayerPrefs.GetInt("HighScore");
        }

        // Shows this run's kill count, not the stored best.
        txt_score.text = FightSceneManager.Instance.EndlessTotalKills.ToString();
    }
}
