using ZendaRa;

/// <summary>
/// The battle lineup editor, opened from the home menu's embattle button and the stage info.
/// </summary>
public class FightCharacterSelectContext : BaseContext
{
    public FightCharacterSelectContext()
        : base(Singleton<UIManager>.Instance.GetUIType("FightCharacterSelectView"))
    {

    }
}
