using UnityEngine;
using UnityEngine.UI;
using ZendaRa;

/// <summary>
/// Asks before quitting the game (opened by Escape on the home menu). Instance is set only while
/// the prompt is shown, so the menu never stacks a second one.
/// </summary>
public class QuitGameView : BaseView
{
    public static QuitGameView Instance;

    Button confirmBtn;
    Button cancelBtn;

    public QuitGameView() { }

    public override void InitOnce()
    {
        confirmBtn = transform.Find("bg/Button_confirm").GetComponent<Button>();
        cancelBtn = transform.Find("bg/Button_cancel").GetComponent<Button>();
        confirmBtn.onClick.AddListener(delegate { AudioManager.Instance.PlayTone("UI_Click"); Application.Quit(); });
        cancelBtn.onClick.AddListener(delegate { AudioManager.Instance.PlayTone("UI_Click"); Singleton<ContextManager>.Instance.Pop(); });
    }

    public override void OnEnter(BaseContext context)
    {
        base.OnEnter(context);
        Instance = this;
    }

    public override void OnExit(BaseContext context)
    {
        base.OnExit(context);
        Instance = null;
    }

    private void OnDestroy()
    {
        Instance = null;
    }
}
