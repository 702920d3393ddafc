using ZendaRa;

/// <summary>
/// The settings screen, opened from the home menu's btn_setting.
/// </summary>
public class SettingContext : BaseContext
{
    public SettingContext()
        : base(Singleton<UIManager>.Instance.GetUIType("SettingView"))
    {

    }
}
