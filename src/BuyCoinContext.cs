/*
 * Supplies the context that opens the UI type registered as Shop.
 */
using ZendaRa;

public class BuyCoinContext : BaseContext
{
    public BuyCoinContext()
        : base(Singleton<UIManager>.Instance.GetUIType("Shop"))
    {

    }
}
