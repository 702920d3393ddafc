using System;
using UnityEngine.UI;
using ZendaRa;
using ZendaRa.StrategyGameKit;

/// <summary>
/// The unlock screen of a locked carousel hero: its name, its description and its price in gold,
/// diamonds or ad credits. A hero with private ads is unlocked by watching its own count of ads.
/// Unlocking saves CharacterData.Unlock, lights the red point on the lineup button and closes.
/// </summary>
public class UnlockPlayerView : BaseView
{
    private Text nameText;
    private Text describeText;
    private Button closeBtn;
    private ButtonCoin coinBtn;
    private ButtonDiamond diamondBtn;
    private ButtonAds adsBtn;
    private ButtonAdsProgress adsProgressBtn;

    public override void InitOnce()
    {
        nameText = transform.Find("bg/name").GetComponent<Text>();
        describeText = transform.Find("bg/describe").GetComponent<Text>();
        closeBtn = transform.Find("bg/Button_close").GetComponent<Button>();
        coinBtn = transform.Find("bg/ButtonCoin").GetComponent<ButtonCoin>();
        diamondBtn = transform.Find("bg/ButtonDiamond").GetComponent<ButtonDiamond>();
        adsBtn = transform.Find("bg/ButtonAds").GetComponent<ButtonAds>();
        adsProgressBtn = transform.Find("bg/ButtonAdsProgress").GetComponent<ButtonAdsProgress>();
        closeBtn.onClick.AddListener(delegate { AudioManager.Instance.PlayTone("UI_Click"); Singleton<ContextManager>.Instance.Pop(); });
    }

    public override void OnEnter(BaseContext context)
    {
        base.OnEnter(context);
        CharacterData data = StrategyGameData.Instance.characterDataConfig.characterDataDictionary[UnlockPlayerContext.ID];
        nameText.text = data.name;
        describeText.text = data.describe;
        // Only the currencies the hero asks for are offered.
        coinBtn.gameObject.SetActive(data.goldNeed > 0);
        diamondBtn.gameObject.SetActive(data.diamondNeed > 0);
        adsBtn.gameObject.SetActive(data.adsNeed > 0 && !data.privateAds);
        adsProgressBtn.gameObject.SetActive(data.adsNeed > 0 && data.privateAds);
        coinBtn.Init(data, Unlock);
        diamondBtn.Init(data, Unlock);
        adsBtn.Init(data, Unlock);
        adsProgressBtn.Init(data, delegate
        {
            if (data.AdsFinished >= data.adsNeed)
            {
                Unlock();
            }
        });
    }

    private void Unlock()
    {
        StrategyGameData.Instance.characterDataConfig.characterDataDictionary[UnlockPlayerContext.ID].Unlock = true;
        Singleton<XJEventManager>.Instance.PostNotification(XJEventType.UNLOCK_REDPOINT, this, EventArgs.Empty);
        Singleton<ContextManager>.Instance.Pop();
    }
}
