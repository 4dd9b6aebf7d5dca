using System.Collections.Generic;
using UnityEngine;

namespace game {
	/// <summary>
	/// A UI panel; the open ones are kept in the order they were opened.
	/// </summary>
	public class Panel : MonoBehaviour {
		public static readonly List<Panel> OpenPanels = new List<Panel>();

		// Open and the last opened.
		public bool IsCurrent => OpenPanels.Count > 0 && OpenPanels[OpenPanels.Count - 1] == this;

		private void OnEnable() {
			OpenPanels.Remove(this);
			OpenPanels.Add(this);
		}

		private void OnDisable() {
			OpenPanels.Remove(this);
		}

		public void Open() {
			gameObject.SetActive(true);
			// An open panel opened again comes to the top.
			OnEnable();
		}

		public void Close() {
			gameObject.SetActive(false);
		}
	}
}
