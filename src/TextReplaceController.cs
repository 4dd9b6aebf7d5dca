using System.Collections.Generic;
using UnityEngine;

namespace game {
	/// <summary>
	/// The game's texts by key, read from Resources/texts.txt, one "key=value" a line.
	/// </summary>
	public static class TextReplaceController {
		private static Dictionary<string, string> texts;

		public static string GetText(string key) {
			if (texts == null) {
				texts = new Dictionary<string, string>();
				foreach (string line in Resources.Load<TextAsset>("texts").text.Split('\n')) {
					int eq = line.IndexOf('=');
					if (eq > 0)
						texts[line.Substring(0, eq)] = line.Substring(eq + 1).TrimEnd('\r');
				}
			}

			// A key with no text shows as itself.
			return texts.TryGetValue(key, out string text) ? text : key;
		}

		public static string GetTextByKey(string key) {
			return GetText(key);
		}

		public static string GetTextWithParameter(string key, string param) {
			return GetText(key).Replace("#p", param);
		}

		public static string GetLevelName(int number) {
			return GetTextWithParameter("level_name", number.ToString());
		}
	}
}
