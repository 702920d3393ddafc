/*
 * Context whose UI type is the one UIManager returns for WinView.
 */
using ZendaRa;
using UnityEngine;

public class WinContext : BaseContext
{
    public WinContext()
        : base(Singleton<UIManager>.Instance.GetUIType("WinView"))
    {
    }
}
