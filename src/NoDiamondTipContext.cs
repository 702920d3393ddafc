using ZendaRa;

/// <summary>
/// The tip shown when a gold draw is asked for with too few diamonds.
/// </summary>
public class NoDiamondTipContext : BaseContext
{
    public NoDiamondTipContext()
        : base(Singleton<UIManager>.Instance.GetUIType("NoDiamondTipView"))
    {

    }
}
