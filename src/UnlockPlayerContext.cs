using ZendaRa;

/// <summary>
/// The unlock screen of a locked carousel hero; the view reads the hero from the static Instance.
/// </summary>
public class UnlockPlayerContext : BaseContext
{
    public static UnlockPlayerContext Instance;

    public static string ID;

    public CharacterSelectItem characterSelectItem;

    public UnlockPlayerContext(CharacterSelectItem csi)
        : base(Singleton<UIManager>.Instance.GetUIType("UnlockPlayerView"))
    {
        Instance = this;
        characterSelectItem = csi;
        ID = csi.CharacterId;
    }
}
