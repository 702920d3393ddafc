/*
 * Shows the activity screen. InitOnce caches its widgets, fills the banner and button texts from
 * localization keys and the cost label from global config entry "114", then wires the close and
 * exchange buttons. Close pops this context, and exchange pushes the confirm dialog. OnPause and
 * OnResume hide and reshow the GameObject rather than destroy it, so the screen keeps its state
 * while another context sits on top.
 */
using UnityEngine;
using UnityEngine.UI;
using ZendaRa;
using ZendaRa.StrategyGameKit;

public class AcitivityView : BaseView
{
    Button buttonReturn;

    Text describeText;
    Text describe1Text;
    Text describe2Text;
    Text diamondText;
    Text exchangeText;

    Button exchangeBtn;


    public AcitivityView() { }

    void InitAcitivityViewOnce()
    {
        buttonReturn = transform.Find("bg/Button_close").GetComponent<Button>();

        describeText = transform.Find("bg/banner/Text").GetComponent<Text>();
        describe1Text = transform.Find("bg/banner/Text (1)").GetComponent<Text>();
        describe2Text = transform.Find("bg/banner/Text (2)").GetComponent<Text>();
        diamondText = transform.Find("bg/Text").GetComponent<Text>();
        exchangeText = transform.Find("bg/Button_exchange/Text (1)").GetComponent<Text>();

        exchangeBtn = transform.Find("bg/Button_exchange").GetComponent<Button>();

        // Reads the same entry the confirm dialog charges, so both screens show one cost.
        diamondText.text = StrategyGameData.Instance.globalDataConfig.globalDataDictionary["114"].value + string.Empty;

        describeText.text = LTLocalization.GetText("7");
        describe1Text.text = LTLocalization.GetText("8");
        describe2Text.text = LTLocalization.GetText("9");
        exchangeText.text = LTLocalization.GetText("10");
    }

    void Register()
    {
        buttonReturn.onClick.AddListener(OnClickButtonReturn);
        exchangeBtn.onClick.AddListener(OnClickButtonExchange);
    }

    public override void InitOnce()
    {
        InitAcitivityViewOnce();
        // Register adds listeners to the buttons found by the call above, so this order must be
        // kept.
        Register();
    }

    public override void OnEnter(BaseContext context)
    {
        base.OnEnter(context);
        gameObject.SetActive(true);
    }

    public override void OnExit(BaseContext context)
    {
        base.OnExit(context);
        gameObject.SetActive(false);
    }

    public override void OnPause(BaseContext context)
    {
        base.OnPause(context);
        gameObject.SetActive(false);
    }

    public override void OnResume(BaseContext context)
    {
        base.OnResume(context);
        gameObject.SetActive(true);
    }

    void OnClickButtonReturn()
    {
        AudioManager.Instance.PlayTone("UI_Click");
        Singleton<ContextManager>.Instance.Pop();
    }

    void OnClickButtonExchange()
    {
        AudioManager.Instance.PlayTone("UI_Click");
        Singleton<ContextManager>.Instance.Push(new AcitivityConfirmContext());
    }
}
