using ZendaRa;

/// <summary>
/// The daily sign-in screen, opened from the home menu's signin button.
/// </summary>
public class SignContext : BaseContext
{
    public SignContext()
        : base(Singleton<UIManager>.Instance.GetUIType("SignView"))
    {

    }
}
