/*
 * Offers a rewarded ad. Confirm asks PluginManager to play one on the UNITY channel with
 * adsFinshed as the callback, while cancel only pops. The view destroys its GameObject on exit
 * instead of hiding it.
 */
using UnityEngine;
using UnityEngine.UI;
using ZendaRa;
using ZendaRa.StrategyGameKit;

public class AdsRewardView : BaseView
{


    Button yes;
    Button no;
    Button tickCheck;



    public AdsRewardView() { }

    public override void InitOnce()
    {
        yes = transform.Find("bg/Button_confirm").GetComponent<Button>();
        no = transform.Find("bg/Button_cancel").GetComponent<Button>();
        yes.onClick.AddListener(delegate { AudioManager.Instance.PlayTone("UI_Click"); PluginManager.Instance.ShowRewardAds(adsFinshed, RewardVideoChanel.UNITY); });
        no.onClick.AddListener(delegate {AudioManager.Instance.PlayTone("UI_Click"); Singleton<ContextManager>.Instance.Pop(); });
    }

    public override void OnEnter(BaseContext context)
    {
        base.OnEnter(context);
        gameObject.SetActive(true);
    }



    public override void OnExit(BaseContext context)
    {
        base.OnExit(context);
        Destroy(gameObject);
    }

    public override void OnPause(BaseContext context)
    {
        base.OnPause(context);
    }

    public override void OnResume(BaseContext context)
    {
        base.OnResume(context);
    }



    /// <summary>
    /// Ad callback: stores the current TimeManager stamp under "stampKey", counts the ad in the
    /// profile, adds the gold from global config entry "115", then closes the dialog.
    /// </summary>
    void adsFinshed()
    {
        PlayerPrefs.SetInt("stampKey", TimeManager.Instance.TimeStamp);
        StrategyGameData.Instance.profile.AdsCount++;
        StrategyGameData.Instance.profile.Gold += (int)StrategyGameData.Instance.globalDataConfig.globalDataDictionary["115"].value;

        Singleton<ContextManager>.Instance.Pop();
    }


}
