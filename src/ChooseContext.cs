using ZendaRa;

/// <summary>
/// The stage map, opened from the home menu's play button and again when a fight returns to the
/// map.
/// </summary>
public class ChooseContext : BaseContext
{
    public ChooseContext()
        : base(Singleton<UIManager>.Instance.GetUIType("MapView"))
    {

    }
}
