/*
 * Shows a two-button tip dialog whose text and mode come from CommonTipContext.Instance. InitOnce
 * finds the child widgets, wires the buttons and sets the button labels once. OnEnter picks the
 * confirm or watch-ads button, a font by language and the localized message. Cancel and a finished
 * ad pop the dialog, confirm pushes a follow-up context chosen by the flags, and OnResume pops the
 * dialog when that context returns.
 */
using UnityEngine.UI;
using UnityEngine;
using ZendaRa;

public class CommonTipView : BaseView
{
    private Text describeText;
    private Text cancelText;
    private Text confirmText;
    private Button cancelBtn;
    private Button confirmBtn;
    private ButtonWatchAds watchAdsBtn;

    public override void InitOnce()
    {
        base.InitOnce();
        describeText = transform.Find("bg/bg/decribe").GetComponent<Text>();
        cancelBtn = transform.Find("bg/Button_cancel").GetComponent<Button>();
        confirmBtn = transform.Find("bg/Button_confirm").GetComponent<Button>();
        cancelText = transform.Find("bg/Button_cancel/Text (1)").GetComponent<Text>();
        confirmText = transform.Find("bg/Button_confirm/Text (1)").GetComponent<Text>();
        watchAdsBtn = transform.Find("bg/Button_ads").GetComponent<ButtonWatchAds>();
        AddListener();
        cancelText.text = LTLocalization.GetText("1019");
        confirmText.text = LTLocalization.GetText("1018");
    }
    public override void OnEnter(BaseContext context)
    {
        base.OnEnter(context);
        gameObject.SetActive(true);
        // Ad mode hides the confirm button, so OnClickConfirm cannot be reached from it; the ads
        // button's callback pops the dialog instead.
        if (CommonTipContext.Instance.isWatchAds)
        {
            confirmBtn.gameObject.SetActive(false);
            watchAdsBtn.gameObject.SetActive(true);
        }
        else
        {
            confirmBtn.gameObject.SetActive(true);
            watchAdsBtn.gameObject.SetActive(false);
        }
        // Languages other than CN and EN keep whatever font the text already has.
        switch (LTLocalization.LanguageType)
        {
            case LanguageType.CN:
                describeText.font = Resources.Load<Font>("fonts/汉仪粗圆简");
                break;
            case LanguageType.EN:
                describeText.font = Resources.Load<Font>("fonts/Berlin Sans FB Demi");
                break;
            default:
                break;
        }
        describeText.text = LTLocalization.GetText(CommonTipContext.Instance.textKey);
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
        // Coming back from a context pushed by confirm closes the dialog too, so the user does not
        // land on the tip again.
        Singleton<ContextManager>.Instance.Pop();
    }

    void GetElements()
    {
    }

    void AddListener()
    {
        confirmBtn.onClick.AddListener(OnClickConfirm);
        cancelBtn.onClick.AddListener(OnClickClose);
        watchAdsBtn.Init("1018", WatchAdsReturn);
    }

    void WatchAdsReturn()
    {
        Singleton<ContextManager>.Instance.Pop();
    }
    void OnClickConfirm()
    {
        AudioManager.Instance.PlayTone("UI_Click");
        // The plain confirm path opens AcitivityContext only when neither ad, endless accounts nor
        // diamond mode is set.
        if (!CommonTipContext.Instance.isWatchAds && !CommonTipContext.Instance.isEndlessAccounts && !CommonTipContext.Instance.isBuyDiamond)
        {
            Singleton<ContextManager>.Instance.Push(new AcitivityContext());
        }

        // The two flags are checked independently: if both are set, both contexts are pushed,
        // StatsContext first.
        if (CommonTipContext.Instance.isEndlessAccounts)
        {
            Singleton<ContextManager>.Instance.Push(new StatsContext());
        }

        if (CommonTipContext.Instance.isBuyDiamond)
        {
            Singleton<ContextManager>.Instance.Push(new BuyCoinContext());
        }
    }

    void OnClickClose()
    {
        AudioManager.Instance.PlayTone("UI_Click");
        Singleton<ContextManager>.Instance.Pop();
    }
}
