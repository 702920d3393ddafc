using ZendaRa;

/// <summary>
/// The prize screen after a gold draw: the gold won and the image of its gold pile.
/// </summary>
public class CongratulationContext : BaseContext
{
    public int gold;
    public string imageName;

    public CongratulationContext(int gold, string imageName)
        : base(Singleton<UIManager>.Instance.GetUIType("CongratulationView"))
    {
        this.gold = gold;
        this.imageName = imageName;
    }
}
