using ZendaRa;

/// <summary>
/// The game mode choice (main mission or endless), opened from the home menu's play button.
/// </summary>
public class ChooseContext : BaseContext
{
    public ChooseContext()
        : base(Singleton<UIManager>.Instance.GetUIType("ChooseModeView"))
    {

    }
}
