using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace game {
	/// <summary>
	/// The achievements: the Award medals under it and the message shown when one is earned.
	/// </summary>
	[DefaultExecutionOrder(100)]
	public class CInGameAwards : MonoBehaviour {
		public static CInGameAwards Instance { get; private set; }

		public GameObject message;

		private void Awake() {
			Instance = this;
		}

		// Late, so the medals show what the map's Start has just stored.
		private void Start() {
			foreach (Award award in GetComponentsInChildren<Award>(true)) {
				string key = award.name.Replace('|', '_');
				int value = CProfileManager.getProperty(key);
				award.parentStart();
				int next = award.setRichedValue(value);
				award.setFullTipText(TextReplaceController.GetText(key), TextReplaceController.GetText(key + "_tip"),
					next > 0 ? TextReplaceController.GetTextWithParameter("award_progress", value + "/" + next)
						: TextReplaceController.GetText("award_done"));
			}
		}

		/// <summary>
		/// Shows the message when the stored progress plus delta reaches a threshold the stored one had not.
		/// </summary>
		public void addProgress(string name, int delta) {
			int stored = CProfileManager.getProperty(name);
			if (!CAwardLevelsHolder.Instance.getLevelsByShortName(name).Any(level => stored < level && level <= stored + delta))
				return;

			message.SetActive(true);
			message.GetComponentInChildren<Text>().text =
				TextReplaceController.GetTextWithParameter("award_message", TextReplaceController.GetText(name));
		}
	}
}
