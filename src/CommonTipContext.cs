/*
 * Carries the options for the common tip dialog and publishes itself through the static Instance,
 * which CommonTipView reads instead of the context passed to it.
 */
using UnityEngine;
using ZendaRa;
using Debug = ZendaRa.Debug;

public class CommonTipContext : BaseContext
{
    /// <summary>
    /// Replaced by each new context, so only the most recent tip's options are visible.
    /// </summary>
    public static CommonTipContext Instance;
    public string textKey;
    public bool isWatchAds;
    public bool isEndlessAccounts;
    public bool isBuyDiamond;

    public CommonTipContext(string textKey, bool isWatchAds = false, bool isEndlessAccounts = false,
        bool isBuyDiamond = false) : base(
        Singleton<UIManager>.Instance.GetUIType("CommonTipView"))
    {
        Instance = this;
        this.textKey = textKey;
        this.isWatchAds = isWatchAds;
        this.isBuyDiamond = isBuyDiamond;
        this.isEndlessAccounts = isEndlessAccounts;
    }
}
