/*
 * Shows the player's watched-ad count from the shared profile and lets a button request a rewarded
 * ad. When the ad ends, the count is raised, a WATCHADS_END notification is posted and the label
 * is redrawn. While the component is enabled, the profile's AdsFinishedEvent also refreshes the
 * label.
 */
using UnityEngine;
using ZendaRa;
using ZendaRa.StrategyGameKit;
using UnityEngine.UI;
/// <summary>
/// 观看广告展示类
/// </summary>
public class AdsDisplay:MonoBehaviour {
    /// <summary>
    /// 当前剩余广告次数
    /// </summary>
    public Text coinText;
    /// <summary>
    /// 观看广告按钮
    /// </summary>
    public Button watchAdsBtn;
	// Use this for initialization
	void Start () {
        Refresh();
        // Clearing first leaves watchAds as the button's only listener.
        watchAdsBtn.onClick.RemoveAllListeners();
        watchAdsBtn.onClick.AddListener(watchAds);
	}

    void watchAds()
    {
        AudioManager.Instance.PlayTone("UI_Click");
        // The count is raised in adsFinshed, which is passed here as the callback, not on the
        // click itself.
        PluginManager.Instance.ShowRewardAds(adsFinshed,RewardVideoChanel.UNITY);

    }

    void adsFinshed()
    {
        StrategyGameData.Instance.profile.AdsCount++;
        XJEventManager.Instance.PostNotification(XJEventType.WATCHADS_END, this, System.EventArgs.Empty);
        Refresh();
    }

   public void Refresh()
    {
        if (coinText != null)
        {
            coinText.text = StrategyGameData.Instance.profile.AdsCount + "";
        }
    }

    void OnEnable() {
        Refresh();
        StrategyGameData.Instance.profile.AdsFinishedEvent += Refresh;
    }

    void OnDisable() {
        // Skips unsubscribing if the data singleton is already null.
        if ( StrategyGameData.Instance != null) {
            StrategyGameData.Instance.profile.AdsFinishedEvent -= Refresh;
        }
    }
}
