/*
 * Binds the failure screen to the UI type registered as "FailView" for the context stack.
 */
using ZendaRa;
using UnityEngine;
public class FailContext : BaseContext {
	public FailContext () : base (Singleton<UIManager>.Instance.GetUIType ("FailView"))
	{
	}
}
