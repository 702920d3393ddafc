/*
 * A popup view. InitOnce caches four child widgets by path and sets the localized title once.
 * OnEnter fills in the gold amount and sprite from a CongratulationContext each time the view is
 * shown, and the confirm button plays a click and pops the context stack.
 */
using UnityEngine;
using UnityEngine.UI;
using ZendaRa;

/// <summary>
/// Shows the gold won by a draw with its gold pile image; the confirm button closes it.
/// </summary>
public class CongratulationView : BaseView
{
    Text titleText;
    Text goldText;
    Image goldImage;
    Button confirmBtn;

    public CongratulationView() { }

    public override void InitOnce()
    {
        // These child paths must exist in the view's prefab, or Find returns null and GetComponent
        // throws.
        titleText = transform.Find("bg/Text").GetComponent<Text>();
        goldText = transform.Find("bg/gold/Text").GetComponent<Text>();
        goldImage = transform.Find("bg/gold").GetComponent<Image>();
        confirmBtn = transform.Find("bg/Button_confirm").GetComponent<Button>();
        titleText.text = LTLocalization.GetText("Congratulation");
        confirmBtn.onClick.AddListener(delegate { AudioManager.Instance.PlayTone("UI_Click"); Singleton<ContextManager>.Instance.Pop(); });
    }

    public override void OnEnter(BaseContext context)
    {
        base.OnEnter(context);
        // The cast throws if the view was pushed with any other context type.
        CongratulationContext congratulationContext = (CongratulationContext)context;
        goldText.text = "+" + congratulationContext.gold;
        // imageName is a path under Resources; an unknown name gives a null sprite.
        goldImage.sprite = Resources.Load<Sprite>(congratulationContext.imageName);
    }
}
