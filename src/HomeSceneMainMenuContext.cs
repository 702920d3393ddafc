using ZendaRa;

/// <summary>
/// The home menu, pushed by HomeSceneManager one frame after the home scene starts.
/// </summary>
public class HomeSceneMainMenuContext : BaseContext
{
    public HomeSceneMainMenuContext()
        : base(Singleton<UIManager>.Instance.GetUIType("HomeSceneMainMenuView"))
    {

    }
}
