using ZendaRa;

/// <summary>
/// Context for the fight's pause screen, bound to the "PauseView" UI type.
/// </summary>
public class PauseContext : BaseContext
{
    public PauseContext()
        : base(Singleton<UIManager>.Instance.GetUIType("PauseView"))
    {
    }
}
