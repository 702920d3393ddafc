/*
 * Holds the text keys, callbacks and layout type for the shared message dialog, and publishes
 * itself as the static Instance that the view reads. Four constructors cover one key or two keys,
 * each with or without a confirm action.
 */
using UnityEngine.Events;
namespace ZendaRa
{
	public class UiCommonViewContext : BaseContext
	{
		public static UiCommonViewContext Instance;
		public string describe;
		public string describe1;
		public string describe2;
		public UnityAction confirmEvent;
		public UnityAction cancelEvent;
		public UiLayoutType uType;
		public UiCommonViewContext(string describeKey,UnityAction confirmEvent,UnityAction cancelEvent,UiLayoutType uType):base(Singleton<UIManager>.Instance.GetUIType("UiCommonView"))
		{
			// Every constructor overwrites Instance, so whichever context was built last supplies
			// the data the view reads.
			UiCommonViewContext.Instance = this;
			this.describe = describeKey;
			this.confirmEvent = confirmEvent;
			this.cancelEvent = cancelEvent;
			this.uType = uType;
		}
		public UiCommonViewContext(string describe1Key,string describe2Key,UnityAction confirmEvent,UnityAction cancelEvent,UiLayoutType uType):base(Singleton<UIManager>.Instance.GetUIType("UiCommonView"))
		{
			UiCommonViewContext.Instance = this;
			this.describe1 = describe1Key;
			this.describe2 = describe2Key;
			this.confirmEvent = confirmEvent;
			this.cancelEvent = cancelEvent;
			this.uType = uType;
		}
		/// <summary>
		/// Without a confirm action, confirmEvent stays null; these overloads suit the one-button
		/// layouts, which wire only cancel.
		/// </summary>
		public UiCommonViewContext(string describeKey,UnityAction cancelEvent,UiLayoutType uType):base(Singleton<UIManager>.Instance.GetUIType("UiCommonView"))
		{
			UiCommonViewContext.Instance = this;
			this.describe = describeKey;
			this.cancelEvent = cancelEvent;
			this.uType = uType;
		}
		public UiCommonViewContext(string describe1Key,string describe2Key,UnityAction cancelEvent,UiLayoutType uType):base(Singleton<UIManager>.Instance.GetUIType("UiCommonView"))
		{
			UiCommonViewContext.Instance = this;
			this.describe1 = describe1Key;
			this.describe2 = describe2Key;
			this.cancelEvent = cancelEvent;
			this.uType = uType;
		}
	}
}
