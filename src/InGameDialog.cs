using UnityEngine;
using UnityEngine.UI;

namespace game {
	/// <summary>
	/// Starts dialogs during play.
	/// </summary>
	public class InGameDialog : MonoBehaviour {
		/// <summary>
		/// Opens the dialog's panel with the dialog's text in its first Text.
		/// </summary>
		public void StartInGameDialog(CDialog dialog) {
			dialog.DialogPanel.Open();
			dialog.DialogPanel.GetComponentInChildren<Text>().text = TextReplaceController.GetText(dialog.textKey);
		}
	}
}
