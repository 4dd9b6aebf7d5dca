using UnityEngine;
using UnityEngine.SceneManagement;

namespace game {
	/// <summary>
	/// Moves between scenes; the first instance is kept across them.
	/// </summary>
	public class CSceneManager : MonoBehaviour {
		public static CSceneManager Instance { get; private set; }

		private void Awake() {
			// A scene that brings its own copy keeps the one already there.
			if (Instance) {
				Destroy(gameObject);
				return;
			}

			Instance = this;
			DontDestroyOnLoad(gameObject);
		}

		/// <summary>
		/// Loads the scene; "level_N" also makes N the current level. The flag is not used.
		/// </summary>
		public void moveToScene(string sceneName, bool isAsync) {
			if (sceneName.StartsWith("level_"))
				GameController.Current_level_number = int.Parse(sceneName.Substring(6));

			SceneManager.LoadScene(sceneName);
		}
	}
}
