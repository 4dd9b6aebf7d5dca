using UnityEngine;

namespace game {
	/// <summary>
	/// A dialog: the panel it shows in and the key of its text.
	/// </summary>
	public class CDialog : MonoBehaviour {
		public Panel DialogPanel;
		public string textKey;
	}
}
