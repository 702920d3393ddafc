/*
 * Four popup layouts, each pairing a text style with a button count.
 */
namespace ZendaRa
{
    /// <summary>
    /// 通用弹窗的布局：一段文字（normal）或两段文字（special），一个或两个按钮
    /// </summary>
    public enum UiLayoutType
    {
        normal_twoBtn,
        special_twoBtn,
        normal_oneBtn,
        special_oneBtn
    }
}
