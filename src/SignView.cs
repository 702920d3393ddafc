using System;
using UnityEngine;
using UnityEngine.UI;
using ZendaRa;
using ZendaRa.StrategyGameKit;

/// <summary>
/// The daily sign-in gift. Each day the next row of signInDataList gives its reward (gold) once;
/// the rows claimed and the day of the last claim are kept in PlayerPrefs. After the last row the
/// gift is over: "dailygiftend" is set to 1 and DAILYGIFT_END hides the menu's button.
/// </summary>
public class SignView : BaseView
{
    Button signBtn;
    Button closeBtn;
    Text titleText;
    Text rewardText;
    Text signText;

    public SignView() { }

    /// <summary>
    /// 今天：时间戳按天计
    /// </summary>
    int Today
    {
        get { return TimeManager.Instance.TimeStamp / 86400; }
    }

    public override void InitOnce()
    {
        signBtn = transform.Find("bg/Button_sign").GetComponent<Button>();
        closeBtn = transform.Find("bg/Button_close").GetComponent<Button>();
        titleText = transform.Find("bg/title").GetComponent<Text>();
        rewardText = transform.Find("bg/reward").GetComponent<Text>();
        signText = transform.Find("bg/Button_sign/Text").GetComponent<Text>();

        titleText.text = LTLocalization.GetText("signin_title");

        signBtn.onClick.AddListener(OnClickSign);
        closeBtn.onClick.AddListener(delegate { AudioManager.Instance.PlayTone("UI_Click"); Singleton<ContextManager>.Instance.Pop(); });
    }

    public override void OnEnter(BaseContext context)
    {
        base.OnEnter(context);
        Refresh();
    }

    private void OnClickSign()
    {
        AudioManager.Instance.PlayTone("UI_Click");
        int count = PlayerPrefs.GetInt("signincount");
        StrategyGameData.Instance.profile.Gold += int.Parse(StrategyGameData.Instance.signInDataList[count].reward);
        count++;
        PlayerPrefs.SetInt("signincount", count);
        PlayerPrefs.SetInt("signinday", Today);

        if (count >= StrategyGameData.Instance.signInDataList.Count)
        {
            PlayerPrefs.SetInt("dailygiftend", 1);
            Singleton<XJEventManager>.Instance.PostNotification(XJEventType.DAILYGIFT_END, this, EventArgs.Empty);
        }
        Refresh();
    }

    /// <summary>
    /// Shows the next row's reward; the button works once a day until every row is claimed.
    /// </summary>
    private void Refresh()
    {
        int count = PlayerPrefs.GetInt("signincount");
        bool claimedToday = PlayerPrefs.HasKey("signinday") && PlayerPrefs.GetInt("signinday") == Today;

        if (count >= StrategyGameData.Instance.signInDataList.Count)
        {
            rewardText.text = LTLocalization.GetText("signin_over");
        }
        else
        {
            rewardText.text = string.Format(LTLocalization.GetText("signin_reward"), count + 1, StrategyGameData.Instance.signInDataList[count].reward);
        }
        signText.text = LTLocalization.GetText(claimedToday ? "signin_claimed" : "signin_claim");
        signBtn.interactable = !claimedToday && count < StrategyGameData.Instance.signInDataList.Count;
    }
}
