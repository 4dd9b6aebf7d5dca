using System.Linq;
using UnityEngine;

namespace game {
	/// <summary>
	/// Game-wide state: the current level, the cheat and edition switches, the cursor.
	/// </summary>
	public static class GameController {
		public static int Current_level_number = 1;
		public static bool isMapCheats;
		public static bool isGamePlayCheats;
		// The collector's edition.
		public static bool isCollectorMode = true;

		// One texture per CURSOR_TYPE, named after it.
		private static readonly Texture2D[] cursors = new[] { "hit", "click", "game" }
			.Select(name => new Texture2D(32, 32) { name = name + "_cursor" }).ToArray();

		/// <summary>
		/// Sets the cursor of that type, or the system cursor when the profile asks for it.
		/// </summary>
		public static void setCursor(CURSOR_TYPE type) {
			bool system = CProfileManager.getCommonProperty("isSystemCursor") == 1;
			Cursor.SetCursor(system ? null : cursors[(int)type], Vector2.zero, CursorMode.Auto);
		}
	}
}
