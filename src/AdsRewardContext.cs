/*
 * Supplies the context that opens the UI type registered as AdsRewardView.
 */
using UnityEngine;
using ZendaRa;

public class AdsRewardContext : BaseContext
{
    public AdsRewardContext()
        : base(Singleton<UIManager>.Instance.GetUIType("AdsRewardView"))
    {

    }
}
