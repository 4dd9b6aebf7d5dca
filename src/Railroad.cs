using UnityEngine;

namespace game {
	/// <summary>
	/// The map's railway: a rail piece "rail_N" shows once level N has a medal.
	/// </summary>
	public class Railroad : MonoBehaviour {
		public void OnLevelStart() {
			foreach (Transform rail in transform)
				rail.gameObject.SetActive(CProfileManager.getProperty("level" + rail.name.Substring(5) + "_medal") > 0);
		}
	}
}
