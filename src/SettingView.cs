using UnityEngine.UI;
using ZendaRa;

/// <summary>
/// The settings screen opened from the home menu; its close button returns to the menu.
/// </summary>
public class SettingView : BaseView
{
    Button closeBtn;

    public SettingView() { }

    public override void InitOnce()
    {
        closeBtn = transform.Find("bg/Button_close").GetComponent<Button>();
        closeBtn.onClick.AddListener(delegate { AudioManager.Instance.PlayTone("UI_Click"); Singleton<ContextManager>.Instance.Pop(); });
    }
}
