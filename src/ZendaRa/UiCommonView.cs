/*
 * Shows a shared message dialog with one or two text blocks and one or two buttons. It never reads
 * the context passed to OnEnter. All text keys, callbacks and the layout type come from
 * UiCommonViewContext.Instance, so the most recently constructed context drives the open dialog.
 * InitOnce copies that state, clears the text keys the chosen layout does not use and wires the
 * buttons. OnEnter and OnResume then choose the text branch and show the layout's buttons, and
 * pausing or exiting destroys the dialog object.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
namespace ZendaRa
{
	public class UiCommonView : BaseView
	{
		Text describe;
		Text describe1;
		Text describe2;
		Button confirmButton;
		Button cancelButton;
		Button tConfirmButton;
		Button tCancelButton;
		Button dCancelButton; 
		public UnityAction confirmEvent;
		public UnityAction cancelEvent; 
		UiLayoutType uType;
		public override void InitOnce()
		{
			base.InitOnce();
			describe = transform.Find ("background/describe").GetComponent<Text>();
			describe1 = transform.Find ("background/describe1").GetComponent<Text>();
			describe2 = transform.Find ("background/describe2").GetComponent<Text>();
			confirmButton = transform.Find ("background/confirm").GetComponent<Button> ();
			cancelButton = transform.Find ("background/cancel").GetComponent<Button> ();
			tConfirmButton = transform.Find ("background/tconfirm").GetComponent<Button> ();
			tCancelButton = transform.Find ("background/tcancel").GetComponent<Button> ();
			dCancelButton = transform.Find ("background/dcancel").GetComponent<Button> ();
			confirmEvent = UiCommonViewContext.Instance.confirmEvent;
			cancelEvent = UiCommonViewContext.Instance.cancelEvent;
			uType = UiCommonViewContext.Instance.uType;
			// Clearing keys here decides the later text branch. Special layouts set describe to
			// the empty string, which is exactly what OnEnter tests for before using the split
			// labels. Normal layouts blank the split keys and take the single-label branch.
			// InitOnce must therefore run before OnEnter.
			switch (uType) {
			case UiLayoutType.normal_twoBtn:
				UiCommonViewContext.Instance.describe1 = string.Empty;
				UiCommonViewContext.Instance.describe2 = string.Empty;
				confirmButton.onClick.AddListener(confirmBtnCallBack);
				cancelButton.onClick.AddListener(CancelBtnCallBack);
				break;
			case UiLayoutType.special_twoBtn:
				UiCommonViewContext.Instance.describe = string.Empty;
				tConfirmButton.onClick.AddListener(confirmBtnCallBack);
				tCancelButton.onClick.AddListener(CancelBtnCallBack);
				break;
			case UiLayoutType.normal_oneBtn:
				UiCommonViewContext.Instance.describe1 = string.Empty;
				UiCommonViewContext.Instance.describe2 = string.Empty;
				// One-button layouts wire only the cancel callback, which fits the constructors
				// that take no confirm action.
				dCancelButton.onClick.AddListener(CancelBtnCallBack);
				break;
			case UiLayoutType.special_oneBtn:
				UiCommonViewContext.Instance.describe = string.Empty;
				dCancelButton.onClick.AddListener(CancelBtnCallBack);
				break;
			}
		}
		void confirmBtnCallBack()
		{
			AudioManager.Instance.PlayTone ("UI_Click");
			// This invokes the action that was copied from the context when InitOnce ran.
			confirmEvent();
		}
		void CancelBtnCallBack()
		{
			AudioManager.Instance.PlayTone ("UI_Click");
			cancelEvent ();
		}
		public override void OnEnter(BaseContext context)
		{
			base.OnEnter(context);
			// Only an exact empty string selects the split text. The first line goes through
			// NewLine to expand escaped line breaks, and the second is set from its key directly.
			if (UiCommonViewContext.Instance.describe == string.Empty) {
				describe1.gameObject.SetActive (true);
				describe2.gameObject.SetActive (true);
				NewLine ();
				describe2.text = LTLocalization.GetText(UiCommonViewContext.Instance.describe2);
			} else {
				describe.gameObject.SetActive (true);
				describe.text = LTLocalization.GetText(UiCommonViewContext.Instance.describe);
			}
			switch (uType) {
			case UiLayoutType.normal_twoBtn:
				confirmButton.gameObject.SetActive (true);
				cancelButton.gameObject.SetActive (true);
				break;
			case UiLayoutType.special_twoBtn:
				tConfirmButton.gameObject.SetActive (true);
				tCancelButton.gameObject.SetActive (true);
				break;
			case UiLayoutType.normal_oneBtn:
				dCancelButton.gameObject.SetActive (true);
				break;
			case UiLayoutType.special_oneBtn:
				dCancelButton.gameObject.SetActive (true);
				break;
			}

		}
		public override void OnExit(BaseContext context)
		{
			base.OnExit(context);
			// The dialog is destroyed on exit and on pause alike, so it never stays hidden beneath
			// another view.
			Destroy (gameObject);
		}
		public override void OnPause(BaseContext context)
		{
			base.OnPause(context);
			Destroy (gameObject);
		}
		public override void OnResume(BaseContext context)
		{
			base.OnResume(context);
			// Resume reruns InitOnce to reread the shared context, then repeats OnEnter's display
			// steps.
			InitOnce ();
			if (UiCommonViewContext.Instance.describe == string.Empty) {
				describe1.gameObject.SetActive (true);
				describe2.gameObject.SetActive (true);
				NewLine ();
				describe2.text = LTLocalization.GetText(UiCommonViewContext.Instance.describe2);
			} else {
				describe.gameObject.SetActive (true);
				describe.text = LTLocalization.GetText(UiCommonViewContext.Instance.describe);
			}
			switch (uType) {
			case UiLayoutType.normal_twoBtn:
				confirmButton.gameObject.SetActive (true);
				cancelButton.gameObject.SetActive (true);
				break;
			case UiLayoutType.special_twoBtn:
				tConfirmButton.gameObject.SetActive (true);
				tCancelButton.gameObject.SetActive (true);
				break;
			case UiLayoutType.normal_oneBtn:
				dCancelButton.gameObject.SetActive (true);
				break;
			case UiLayoutType.special_oneBtn:
				dCancelButton.gameObject.SetActive (true);
				break;
			}
		}
		void NewLine()
		{
			var tempString = LTLocalization.GetText(UiCommonViewContext.Instance.describe1);
			var escapedNewLine = "\\n";
			var newLine = "\n";
			// Localized text may hold a literal backslash followed by n. Replace turns every such
			// pair into a real line break, so text written as a, backslash, n, b shows on two
			// lines.
			var index = tempString.IndexOf(escapedNewLine);
			tempString = tempString.Replace (escapedNewLine,newLine);
			describe1.text = tempString;

		}
	}
}
