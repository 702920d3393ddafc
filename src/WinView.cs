/*
 * Shows the stage victory screen. OnEnter pauses the game clock and advances main mission progress
 * when the won stage is the one progress points at. InitOnce fills the texts, credits the stage's
 * gold award, lets an ad button credit it once more, and starts a guide step for the first three
 * stages. Quitting loads the home scene on its map view and unpauses the clock.
 */
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using ZendaRa;
using ZendaRa.StrategyGameKit;

public class WinView : BaseView
{

    ButtonWatchAds doubleRewardBtn;
    Button confirmBtn;

    Text titleText;
    Text describeText;
    Text coinNumberText;

    Text doubleRewardText;
    Text confirmText;

    string currentStageId;
    List<StageData> stageDataList;
    GameObject titleImg;




    public WinView() { }


    public override void OnEnter(BaseContext context)
    {
        base.OnEnter(context);
        TimeManager.Instance.Pause(true);
        //解锁关卡
        string missionId = StrategyGameData.Instance.profile.MainMissionProgress;
        // Both ids must be integer strings, or int.Parse throws.
        int missionIdCurrent = int.Parse(missionId);
        int stageId = int.Parse(StrategyGameData.Instance.currentStageId);
        // Only winning the stage that progress points at unlocks the next: progress "1002", win
        // 1002, next "1003" gives progress "1003"; replaying an earlier stage changes nothing.
        if (stageId == missionIdCurrent)
        {
            // A next id of "-1" ends the chain: progress stays on this stage and the
            // ClearanceStage preference is set to 1.
            if (StrategyGameData.Instance.stageDataConfig.stageDataDictionary[missionId].nextStageId == "-1")
            {
                StrategyGameData.Instance.profile.MainMissionProgress = StrategyGameData.Instance.stageDataConfig.stageDataDictionary[missionId].id;
                PlayerPrefs.SetInt("ClearanceStage", 1);

            }
            else
            {
                StrategyGameData.Instance.profile.MainMissionProgress = StrategyGameData.Instance.stageDataConfig.stageDataDictionary[missionId].nextStageId;
            }
        }

    }

    public override void OnExit(BaseContext context)
    {
        base.OnExit(context);
    }

    public override void OnPause(BaseContext context)
    {
        base.OnPause(context);
    }

    public override void OnResume(BaseContext context)
    {
        base.OnResume(context);
    }

    public override void InitOnce()
    {
        base.InitOnce();

        //find组件
        doubleRewardBtn = transform.Find("WinViewBG/ButtonWatchADs").GetComponent<ButtonWatchAds>();
        confirmBtn = transform.Find("WinViewBG/ButtonQuit").GetComponent<Button>();

        titleText = transform.Find("WinViewBG/box_title/title").GetComponent<Text>();
        describeText = transform.Find("WinViewBG/bg/Description").GetComponent<Text>();
        coinNumberText = transform.Find("WinViewBG/bg/CoinNum").GetComponent<Text>();

        doubleRewardText = transform.Find("WinViewBG/ButtonWatchADs/Text").GetComponent<Text>();
        confirmText = transform.Find("WinViewBG/ButtonQuit/Text").GetComponent<Text>();
        titleImg = transform.Find("WinViewBG/box_title/Image").gameObject;

        //播放语音
        AudioManager.Instance.PlayTone("shengli");

        // English shows the title image; every other language shows the localized title text.
        switch (LTLocalization.LanguageType)
        {
            case LanguageType.EN:
                titleImg.SetActive(true);
                titleText.gameObject.SetActive(false);
                break;
            default:
                titleImg.SetActive(false);
                titleText.gameObject.SetActive(true);
                break;
        }

        titleText.text = LTLocalization.GetText("22");
        describeText.text = LTLocalization.GetText("1026");

        confirmText.text = LTLocalization.GetText("1018");

        // The ad button receives key "18" and GetDoubleReward as its callback.
        doubleRewardBtn.Init("18", GetDoubleReward);
        confirmBtn.onClick.AddListener(OnClickQuit);

        currentStageId = StrategyGameData.Instance.currentStageId;
        // The base award is credited here in InitOnce; GetDoubleReward adds the same amount once
        // more.
        coinNumberText.text = "+" + StrategyGameData.Instance.stageDataConfig.stageDataDictionary[currentStageId].goldAward;
        StrategyGameData.Instance.profile.Gold += StrategyGameData.Instance.stageDataConfig.stageDataDictionary[currentStageId].goldAward;

        // Each of the first three stages starts its own guide step through the event manager.
        switch (currentStageId)
        {
            case "1001":
                Singleton<XJEventManager>.Instance.PostNotification(XJEventType.GUIDE_EVENT_START, this, new GuideEvent("11006"));
                break;
            case "1002":
                Singleton<XJEventManager>.Instance.PostNotification(XJEventType.GUIDE_EVENT_START, this, new GuideEvent("14006"));
                break;
            case "1003":
                Singleton<XJEventManager>.Instance.PostNotification(XJEventType.GUIDE_EVENT_START, this, new GuideEvent("17006"));
                break;
        }
    }

    private void GetDoubleReward()
    {
        AudioManager.Instance.PlayTone("UI_Click");
        // Shows double while adding one more award, because the first was already credited: an
        // award of 100 shows "+200" and totals 200.
        coinNumberText.text = "+" + StrategyGameData.Instance.stageDataConfig.stageDataDictionary[currentStageId].goldAward * 2;
        StrategyGameData.Instance.profile.Gold += StrategyGameData.Instance.stageDataConfig.stageDataDictionary[currentStageId].goldAward;
        //按钮不可点击
        doubleRewardBtn.GetComponent<Button>().enabled = false;
        // Together with disabling the Button above, this marks the reward as taken: the button
        // shows sprite 2 of the shared UI sprite array and no longer responds to clicks.
        doubleRewardBtn.GetComponent<Image>().sprite = WiardGameData.Instance.UISpriteArray.mySprites[2];
    }

    private void OnClickQuit()
    {
        AudioManager.Instance.PlayTone("UI_Click");
        SMSceneManager.Instance.LoadScreen(SceneType.HOMESCENE);
        HomeSceneManager.enterHomeSceneMode = EnterHomeSceneMode.HomeView_Map;
        // Balances the Pause(true) issued in OnEnter.
        TimeManager.Instance.UnPause(true);
    }
}
