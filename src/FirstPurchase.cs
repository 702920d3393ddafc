/*
 * Shows a first-purchase offer whose gold and diamond rewards come from the "9999" entry of
 * firstPurchaseDataConfig, with a buy button bound to the IAP product under the same key. While
 * the view is enabled it listens for IAP events. A successful event for that product adds the
 * rewards to the profile and sets the FIRST_PURCHASE_IS_OVER preference to "1". Any IAP event it
 * receives, successful or not, pops the context.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using ZendaRa.StrategyGameKit;
using ZendaRa;

public class FirstPurchaseContext : BaseContext
{
    /// <summary>
    /// Binds this context to the UI type registered as "FirstPurchase".
    /// </summary>
    public FirstPurchaseContext() : base(Singleton<UIManager>.Instance.GetUIType("FirstPurchase")) { }
}

public class FirstPurchase : BaseView
{
    private Button closeBtn;
    private Text goldText;
    private Text diamondText;
    private Text titleText;
    private GameObject titleImg;
    private ButtonIap buyBtn;

    private IapProduct iapProduct;

    private void OnEnable()
    {
        // Subscribing on enable and unsubscribing on disable ties the listener to visibility;
        // OnPause and OnExit hide the object, which also removes the listener.
        Singleton<XJEventManager>.Instance.AddListener(XJEventType.IAP_EVENT, Success);
    }

    private void OnDisable()
    {
        Singleton<XJEventManager>.Instance.RemoveListener(XJEventType.IAP_EVENT, Success);
    }

    private void Success(object sender, EventArgs args)
    {
        IapEventArgs eventArgs = (IapEventArgs)args;
        // Rewards are granted only when the purchase succeeded and its product id matches this
        // offer's key; any other event still reaches the Pop below.
        if (eventArgs.Success && eventArgs.iapProductId.Equals("9999"))
        {
            StrategyGameData.Instance.profile.Diamond += StrategyGameData.Instance.firstPurchaseDataConfig.FirstPurchaseDataDictionary["9999"].diamond;
            StrategyGameData.Instance.profile.Gold += StrategyGameData.Instance.firstPurchaseDataConfig.FirstPurchaseDataDictionary["9999"].gold;
            PlayerPrefs.SetString(KeyCenter.FIRST_PURCHASE_IS_OVER, "1");
        }

        Singleton<ContextManager>.Instance.Pop();
    }

    private void Init()
    {
        closeBtn = transform.Find("BG/button_close").GetComponent<Button>();
        buyBtn = transform.Find("BG/Button").GetComponent<ButtonIap>();
        goldText = transform.Find("BG/gold/Text").GetComponent<Text>();
        diamondText = transform.Find("BG/diamond/Text").GetComponent<Text>();
        titleText = transform.Find("BG/title/Text").GetComponent<Text>();
        titleImg = transform.Find("BG/title/Image").gameObject;
        titleText.text = LTLocalization.GetText("27");
        switch (LTLocalization.LanguageType)
        {
            case LanguageType.CN:
                {
                    titleText.gameObject.SetActive(true);
                    titleImg.SetActive(false);
                }
                break;
            case LanguageType.EN:
                {
                    titleText.gameObject.SetActive(false);
                    titleImg.SetActive(true);
                }
                break;
        }
        // Without the product entry, the buy button is not set up and the reward texts keep their
        // prefab values; the reward lookups index the dictionary directly, so a missing "9999"
        // entry there throws.
        if (ZendaRaData.Instance.iapProductDataDictionary.ContainsKey("9999"))
        {
            buyBtn.Init(ZendaRaData.Instance.iapProductDataDictionary["9999"]);
            goldText.text = StrategyGameData.Instance.firstPurchaseDataConfig.FirstPurchaseDataDictionary["9999"].gold + string.Empty;
            diamondText.text = StrategyGameData.Instance.firstPurchaseDataConfig.FirstPurchaseDataDictionary["9999"].diamond + string.Empty;
        }
    }

    private void Register()
    {
        closeBtn.onClick.AddListener(OnClickClose);
    }

    private void OnClickClose()
    {
        Singleton<ContextManager>.Instance.Pop();
    }

    /// <summary>
    /// Init must run before Register, because Register needs closeBtn.
    /// </summary>
    public override void InitOnce()
    {
        this.Init();
        this.Register();
    }

    public override void OnEnter(BaseContext context)
    {
        base.OnEnter(context);
        gameObject.SetActive(true);
    }

    public override void OnPause(BaseContext context)
    {
        base.OnPause(context);
        gameObject.SetActive(false);
    }

    public override void OnExit(BaseContext context)
    {
        base.OnExit(context);
        gameObject.SetActive(false);
    }

    public override void OnResume(BaseContext context)
    {
        base.OnResume(context);
        gameObject.SetActive(true);
    }
}
