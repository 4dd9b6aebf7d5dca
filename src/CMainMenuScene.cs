/*
 * Main-menu button handlers that pick the starting level number and open the map, a cartoon list,
 * or quit. Collection mode stays locked, showing a panel instead, until level61 has a medal,
 * unless gameplay cheats are on.
 */
using UnityEngine;
using UnityEngine.UI;

namespace game {
	public class CMainMenuScene : MonoBehaviour {
		[SerializeField]
		Panel collection_close_panel;
		[SerializeField]
		Panel game_mode_panel;
		public Text playerName;


		public void QuitGame() {
			Application.Quit();
		}

		public void MoveToMapSceneCollection() {
			int m = CProfileManager.getProperty("level61_medal");
			if ((m <= 0) && (!GameController.isGamePlayCheats)) {
				collection_close_panel.Open();
				return;
			}

			// 1001 is the first collection level, so the map and later scenes treat this run as
			// collection mode.
			GameController.Current_level_number = 1001;
			MoveToMapScene();
		}

		public void MoveToMapSceneStandart() {
			GameController.Current_level_number = 1;
			MoveToMapScene();
		}

		public void MoveToMapScene() {
			// On the first map visit, the map scene's Start has not yet set Map_Dialog, so
			// cartoon_1 plays first and AfterCartooneScene tells it to continue to MapScene.
			if (CProfileManager.getProperty("Map_Dialog") <= 0) {
				CProfileManager.SetString("AfterCartooneScene", "MapScene");
				CSceneManager.Instance.moveToScene("cartoon_1", false);
			} else {
				CSceneManager.Instance.moveToScene("MapScene", false);
			}
		}

		public void MoveToAllCartoonScene() {
			CSceneManager.Instance.moveToScene("AllCartoon", false);
		}
	}
}
