using ZendaRa;

/// <summary>
/// The unlock screen of a locked carousel hero; the view reads the hero's id from the static ID.
/// </summary>
public class UnlockPlayerContext : BaseContext
{
    public static string ID;

    public UnlockPlayerContext(CharacterSelectItem csi)
        : base(Singleton<UIManager>.Instance.GetUIType("UnlockPlayerView"))
    {
        ID = csi.CharacterId;
    }
}
