/// <summary>
/// How the home scene was entered; the menu reopens the matching sub-screen on enter.
/// </summary>
public enum EnterHomeSceneMode
{
    /// <summary>
    /// 加载进入，不打开子界面
    /// </summary>
    LodingEnter,
    ChooseModeView,
    HomeView,
    HomeView_Character,
    HomeView_Map
}
