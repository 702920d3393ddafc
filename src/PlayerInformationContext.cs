using ZendaRa;

/// <summary>
/// The hero's weapon and tower equipment screen, opened by tapping the hero or the tower.
/// </summary>
public class PlayerInformationContext : BaseContext
{
    public PlayerInformationContext()
        : base(Singleton<UIManager>.Instance.GetUIType("PlayerInformationView"))
    {

    }
}
