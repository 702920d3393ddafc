/*
 * Supplies the context that, when pushed, opens the UI type registered as AcitivityConfirmView.
 */
using UnityEngine;
using ZendaRa;

public class AcitivityConfirmContext : BaseContext
{
    public AcitivityConfirmContext()
        : base(Singleton<UIManager>.Instance.GetUIType("AcitivityConfirmView"))
    {

    }
}
