/*
 * Context whose UI type is the one UIManager returns for the name StatsView.
 */
using ZendaRa;
using UnityEngine;

public class StatsContext : BaseContext
{
    public StatsContext()
        : base(Singleton<UIManager>.Instance.GetUIType("StatsView"))
    {
    }

}
