/*
 * A stack entry for ContextManager that names the view to show; ViewType cannot change after
 * construction.
 */
namespace ZendaRa
{
    /// <summary>
    /// 界面上下文：进栈出栈的单位，指明要显示的界面，子类携带界面所需的数据
    /// </summary>
    public class BaseContext
    {
        public UIType ViewType { get; private set; }

        public BaseContext(UIType viewType)
        {
            ViewType = viewType;
        }
    }
}
