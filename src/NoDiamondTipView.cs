using UnityEngine.UI;
using ZendaRa;

/// <summary>
/// Tells the player that the diamonds do not cover the draw; the confirm button closes it.
/// </summary>
public class NoDiamondTipView : BaseView
{
    Text describeText;
    Button confirmBtn;

    public NoDiamondTipView() { }

    public override void InitOnce()
    {
        describeText = transform.Find("bg/Text").GetComponent<Text>();
        confirmBtn = transform.Find("bg/Button_confirm").GetComponent<Button>();
        describeText.text = LTLocalization.GetText("NoDiamondTip");
        confirmBtn.onClick.AddListener(delegate { AudioManager.Instance.PlayTone("UI_Click"); Singleton<ContextManager>.Instance.Pop(); });
    }
}
