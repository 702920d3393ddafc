/*
 * Binds a test fight screen to the UI type registered as "FightViewTest".
 */
using ZendaRa;
public class FightTestContext : BaseContext {
	public FightTestContext () : base (Singleton<UIManager>.Instance.GetUIType ("FightViewTest"))
	{
	}
}
