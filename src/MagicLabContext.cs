/*
 * Links the magic lab screens to the UI manager. The parameterless constructor targets
 * MagicLabView, while the other targets UpgradePlayerView, stores the selected character's id in
 * the static ID, registers itself as Instance and keeps the upgrade callback.
 */
using UnityEngine;
using UnityEngine.UI;
using ZendaRa;
using ZendaRa.StrategyGameKit;

/// <summary>
/// 作为上下文与视图类直接的连接
/// ZendaRa.UIManager
/// </summary>
public class MagicLabContext : ZendaRa.BaseContext
{

    public static MagicLabContext Instance;

    public static string ID;
    public System.Action<CharacterSelectItem> characterUpgradeEvent;

    public MagicLabContext() : base(Singleton<UIManager>.Instance.GetUIType("MagicLabView"))
    {
    }

    public MagicLabContext(CharacterSelectItem csi, System.Action<CharacterSelectItem> characterUpgradeEvent) : base(Singleton<UIManager>.Instance.GetUIType("UpgradePlayerView"))
    {
        Instance = this;
        this.characterUpgradeEvent = characterUpgradeEvent;
        ID = csi.CharacterId;
    }

}
