/*
 * Supplies the context that opens the UI type registered as AcitivityView.
 */
using ZendaRa;

public class AcitivityContext : BaseContext
{
    public AcitivityContext()
        : base(Singleton<UIManager>.Instance.GetUIType("AcitivityView"))
    {

    }
}
