/*
 * Describes a context for the QuitGameView UI, looked up by name through UIManager.
 */
using ZendaRa;
using ZendaRa.StrategyGameKit;

public class QuitGameContext : BaseContext
{

    public QuitGameContext() : base(Singleton<UIManager>.Instance.GetUIType("QuitGameView"))
    {
    }
}
