using System;
using ZendaRa;

/// <summary>
/// The upgrade screen of an unlocked carousel hero. The view reads the hero from the static
/// Instance and calls characterUpgradeEvent with it after an upgrade, so the carousel rebuilds
/// the model with the new skin.
/// </summary>
public class UpgradePlayerContext : BaseContext
{
    public static UpgradePlayerContext Instance;

    public static string ID;

    public CharacterSelectItem characterSelectItem;
    public Action<CharacterSelectItem> characterUpgradeEvent;

    public UpgradePlayerContext(CharacterSelectItem csi, Action<CharacterSelectItem> characterUpgradeEvent)
        : base(Singleton<UIManager>.Instance.GetUIType("UpgradePlayerView"))
    {
        Instance = this;
        characterSelectItem = csi;
        this.characterUpgradeEvent = characterUpgradeEvent;
        ID = csi.CharacterId;
    }
}
