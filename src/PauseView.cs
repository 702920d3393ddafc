/*
 * The title and button labels are localized once in InitOnce. Time is paused whenever the view is
 * entered and unpaused by either button. Resume also pops the view off the context stack, while
 * quit loads the home scene and sets the home entry mode to the map view.
 */
using UnityEngine.UI;
using ZendaRa;

/// <summary>
/// The fight's pause screen: the fight stands still while it shows; resume goes on with the
/// fight, quit leaves it for the stage map.
/// </summary>
public class PauseView : BaseView
{
    private Button btn_resume;
    private Button btn_quit;

    public override void InitOnce()
    {
        base.InitOnce();
        btn_resume = transform.Find("bg/btn_resume").GetComponent<Button>();
        btn_quit = transform.Find("bg/btn_quit").GetComponent<Button>();
        transform.Find("bg/txt_title").GetComponent<Text>().text = LTLocalization.GetText("Pause");
        transform.Find("bg/btn_resume/Text").GetComponent<Text>().text = LTLocalization.GetText("PauseResume");
        transform.Find("bg/btn_quit/Text").GetComponent<Text>().text = LTLocalization.GetText("PauseQuit");
        btn_resume.onClick.AddListener(OnClickResume);
        btn_quit.onClick.AddListener(OnClickQuit);
    }

    public override void OnEnter(BaseContext context)
    {
        base.OnEnter(context);
        // Runs each time the view is pushed, so the pause is tied to showing the view, not to
        // creating it.
        TimeManager.Instance.Pause(true);
    }

    private void OnClickResume()
    {
        AudioManager.Instance.PlayTone("UI_Click");
        TimeManager.Instance.UnPause(true);
        Singleton<ContextManager>.Instance.Pop();
    }

    private void OnClickQuit()
    {
        AudioManager.Instance.PlayTone("UI_Click");
        SMSceneManager.Instance.LoadScreen(SceneType.HOMESCENE);
        // enterHomeSceneMode is static, so the value keeps across the scene change started just
        // above.
        HomeSceneManager.enterHomeSceneMode = EnterHomeSceneMode.HomeView_Map;
        TimeManager.Instance.UnPause(true);
    }
}
