/*
 * Builds the level map from profile medal counts. For each level button it decides whether the
 * button is locked, open, or the next level to play, and sets its stars and sprite. It also turns
 * cartoon buttons on or off, pushes star totals into achievements and scrolls the map to the last
 * open standard level. It then shows a first-visit dialog and saves the profile. Buttons are
 * matched by GameObject name: "level_" plus the level number. Hundreds digits mark the level type
 * (0 standard, 1 extra, 10 collections), and that also picks the slot in lastLevels. The remaining
 * methods handle button clicks and hover bubbles.
 */
using System.Collections.Generic;
using Interactable;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace game {
	public class CMapScene : MonoBehaviour {
		public AudioClip bonusLevelMove;
		public GameObject bubble;
		public int debug_levels_count = 13;
		public int extra_levels_count = 18;
		public int collections_levels_count = 15;
		public Sprite[] extraSprites = new Sprite[5];
		public Sprite[] starSprites = new Sprite[5];

		/// <summary>
		/// Entry i is the level whose medal unlocks standard level i. Level 1 points to itself, so
		/// it is always open, and level 2 needs level 1.
		/// </summary>
		public int[] standartLevelActivators = {
			0, 1, 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11,
			12, 13, 14, 15, 16, 17, 18, 19, 20, 21, 22, 23,
			24, 25, 26, 27, 28, 29, 30, 31, 32, 33, 34, 35,
			36, 37, 38, 39, 40, 41, 42, 43, 44
		};

		/// <summary>
		/// Indexed by level number minus 100: extra level 105 needs 104, and 101 points to itself,
		/// so it is always open.
		/// </summary>
		public int[] extraLevelActivators = {
			0, 101, 101, 102, 103, 104, 105, 106, 107, 108,
			109, 110, 111, 112, 113, 114, 115, 116, 117
		};

		public int[] collectionsLevelActivators = {
			0, 1001, 1001, 1002, 1003, 1004, 1005, 1006, 1007,
			1008, 1009, 1010, 1011, 1012, 1013, 1014
		};

		private RectTransform Move;
		/// <summary>
		/// Last open level per type (0 standard, 1 extra, 2 collections). It starts at the level
		/// counts and is overwritten by InstantiateButtons.
		/// </summary>
		private int[] lastLevels;

		private void Awake() {
			lastLevels = new int[] { debug_levels_count, extra_levels_count, collections_levels_count };
			// Requires an object named "Move" in the scene; Start and PlayLastLevel depend on it.
			Move = GameObject.Find("Move").GetComponent<RectTransform>();
		}

		private void SetCartoons() {
			if (GameController.isMapCheats)
				return;

			int[] activator = {
				-1, 0, 11, 50
			};

			// GameObject.Find only sees active objects, so the collections holder is switched on
			// while its cartoon buttons are looked up and switched off again afterwards.
			var parent = Move.Find("ColectionsLevels").gameObject;
			parent.SetActive(true);

			// Включить / выключить катсценки
			for (int i = 1; i < activator.Length; i++) {
				// cartoon_i unlocks when level activator[i] has a medal. cartoon_1 uses level0,
				// which Start always sets to 1, so it is always enabled; cartoon_2 needs level11
				// and cartoon_3 needs level50.
				int count = CProfileManager.getProperty("level" + activator[i] + "_medal");

				var button = GameObject.Find("cartoon_" + i);
				if (!button)
					continue;

				button.GetComponent<Button>().interactable = (count > 0);
			}

			parent.SetActive(false);
		}

		private void Start() {
			// По умолчанию открытый уровень, чтобы игрок мог что нибудь увидеть на первый раз
			CProfileManager.setProperty("level0_medal", 1);

			// Setting level0_medal before anything else reads medals keeps the first cartoon
			// unlocked.
			FindObjectOfType<Railroad>().OnLevelStart();

			bool isMapCheats = GameController.isMapCheats;
			bool isCollectorMode = GameController.isCollectorMode;

			SetCartoons();

			var ExtraLevels = Move.Find("ExtraLevels");
			var StandartLevels = Move.Find("StandartLevels");
			int openedStandartLevelsCount = InstantiateButtons(StandartLevels, debug_levels_count, 0, isMapCheats,
				starSprites);

			// Проверить количество звезд
			int[] seggregation = {
				0, 5, 12, 19, 28, 37, 44, 50
			};

			// Sector boundaries are the level numbers in seggregation: levels 1–5 report to
			// ach_stars_1 and levels 6–12 to ach_stars_2. A sector reports only once the loop
			// reaches its upper bound, so with 13 levels the sector that starts at 13 is never
			// reported.
			int index_seggregation = 1;
			int allCount = 0;
			int countoffset = 0;
			for (int i = 1; i <= debug_levels_count; i++) {
				int count = CProfileManager.getProperty("level" + i + "_medal");
				if (count == 3) {
					allCount++; // Сколько звезд всего
					countoffset++; // Сколько звезд по секторам
				}

				if (i >= seggregation[index_seggregation]) {
					ChangeAchivment("ach_stars_" + index_seggregation, countoffset);
					countoffset = 0;
					index_seggregation++;
				}
			}

			ChangeAchivment("ach_stars_0", allCount);

			int openedExtraLevelsCount = InstantiateButtons(ExtraLevels, extra_levels_count, 100, isMapCheats,
				extraSprites);

			// Title text
			var completedAllLevels = GameObject.Find("done_all_levels");
			if (completedAllLevels)
				completedAllLevels.GetComponent<Text>().text = openedStandartLevelsCount + "/" + debug_levels_count;

			var completedColectionsLevels = GameObject.Find("done_colections_levels");
			if (completedColectionsLevels)
				completedColectionsLevels.GetComponent<Text>().text =
					openedExtraLevelsCount + "/" + extra_levels_count;

			// Marks the collections entry with a bubble once the last standard level has a medal,
			// collection level 1001 has none, and collector mode is on.
			if ((CProfileManager.getProperty("level" + debug_levels_count + "_medal") > 0) &&
			    (CProfileManager.getProperty("level" + (1 + 1000) + "_medal") <= 0) && isCollectorMode) {
				var go = GameObject.Find("collection_mark");
				if (go)
					go.GetComponent<Image>().enabled = true;

				go = GameObject.Find("collection_bubble");
				if (go)
					go.SetActive(true);
			}

			int allCount2 = 0;
			// Counts three-star extra levels 101–118; the loop runs up to
			// extraLevelActivators.Length minus one.
			for (int i = 1; i < extraLevelActivators.Length; i++) {
				int count = CProfileManager.getProperty("level" + (i + 100) + "_medal");
				if (count == 3) {
					allCount2++; // Сколько звезд всего
				}
			}

			ChangeAchivment("ach_tir", allCount2);

			/// Установить позицию на карте на последний уровень

			int lvl = lastLevels[0];
			string lvlObjName =
				"level_" + lvl;
			Vector3 tempV = GameObject.Find(lvlObjName).transform.position;
			tempV.z = 0;
			// Shifting the content by minus the button's world position brings that button toward
			// the view origin. The ScrollRect position is then clamped to 0..1 so the view does
			// not rest past its edges.
			Move.position = -tempV;

			ScrollRect scrollRoot = Move.parent.parent.GetComponent<ScrollRect>();
			Vector2 normPos = scrollRoot.normalizedPosition;
			normPos = Vector2.Min(Vector2.Max(normPos, Vector2.zero), Vector2.one);
			scrollRoot.normalizedPosition = normPos;

			// Выводим диалог, в начале игры
			if (CProfileManager.getProperty("Map_Dialog") <= 0) {
				// Setting the flag here is what makes the main menu skip cartoon_1 on later map
				// visits.
				CProfileManager.setProperty("Map_Dialog", 1);
				GetComponent<InGameDialog>()
					.StartInGameDialog(FindObjectsOfType<Canvas>()[0].GetComponentInChildren<CDialog>(true));
			}

			// Saves the medals, achievement values and flags written above.
			CProfileManager.saveProfile();
		}


		/// <summary>
		/// Achievements only grow. If the stored value is 2 and count is 5, progress 3 is added and
		/// 5 is stored; a lower count changes nothing.
		/// </summary>
		private void ChangeAchivment(string achName, int count) {
			int delta = count - CProfileManager.getProperty(achName);
			if (delta > 0) {
				CInGameAwards.Instance.addProgress(achName, delta);
				CProfileManager.setProperty(achName, count);
			}
		}

		/// <summary>
		/// Loops over levels shift+1 to shift+level_count and returns how many have a medal. The
		/// state code "count" becomes -1 for the next playable level, 0 for locked, and 1–3 for the
		/// stars earned. sprites[count + 1] therefore needs five entries: index 0 for next, 1 for
		/// locked, 2–4 for one to three stars.
		/// </summary>
		private int InstantiateButtons(Transform LevelsHolder, int level_count, int shift, bool isCheats,
			Sprite[] sprites) {
			int openedCount = 0; // Открытых уровней - для заголовка колби
			int lastOpenedLvl = 0; // последний открытый уровень

			Transform pointer = LevelsHolder.Find("pointer");

			for (int i = shift + 1; i <= level_count + shift; i++) {
				var objectTr = LevelsHolder.Find("level_" + i);

				// Если объект не найден не мучаем программу
				if (!objectTr)
					continue;

				var btn = objectTr.GetComponent<Button>();

				// Если не нашли кнопку не обрабатываем
				if (!btn)
					continue;

				int count = CProfileManager.getProperty("level" + i + "_medal");

				// Запишем количество звездочек
				if (count > 0)
					openedCount++;

				if (count == 0) {
					// Проверим, был ли открыт предыдущий уровень
					int preIndex = GetPreviousIndex(i);

					// Получаем значения на предыдущем уровне
					int medal = CProfileManager.getProperty("level" + preIndex + "_medal");

					// Every unplayed level whose predecessor has a medal (or that points to
					// itself) gets -1. The pointer and lastOpenedLvl end on the highest such
					// level.
					if ((medal > 0) || (preIndex == i)) {
						// Мы нашли первый не пройденный уровень
						count = -1;
						lastOpenedLvl = i;
						if (pointer)
							pointer.transform.position = btn.transform.position;
					}
				}

				// Отключаем кнопку если нет условий
				if ((count == 0) && (!isCheats)) {
					var extraTitle = GameObject.Find("dop_" + i);
					if (extraTitle)
						extraTitle.SetActive(false);

					btn.interactable = false;
				}

				// Включаем звезды
				int minV = Mathf.Min(3, btn.transform.childCount);
				// Child j is a star shown when j < count; next and locked levels show none.
				for (int j = 0; j < minV; j++)
					btn.transform.GetChild(j).gameObject.SetActive(j < count);

				// Меняем спрайт желтый / синий
				btn.GetComponent<Image>().sprite = sprites[count + 1];
				btn.GetComponent<Image>().SetNativeSize();
				var rT = btn.GetComponent<RectTransform>();
				Vector3 pos = rT.localPosition;
				Vector2 spriteVector = sprites[count + 1].pivot;
				spriteVector.x = spriteVector.x / sprites[count + 1].rect.width;
				spriteVector.y = spriteVector.y / sprites[count + 1].rect.height;
				// The rect pivot is set to the sprite's own pivot, normalised by the sprite size.
				// Restoring localPosition afterwards keeps the button in place, because changing
				// the pivot would otherwise move it.
				rT.pivot = spriteVector;
				rT.localPosition = pos;
			}

			if (lastOpenedLvl > 0) {
				// 105/100 = 1 (extra); 1001/100 = 10, capped to slot 2 (collections).
				int type = lastOpenedLvl / 100;
				if (type > 2)
					type = 2;

				lastLevels[type] = lastOpenedLvl;
			}

			return openedCount;
		}

		private int GetPreviousIndex(int i) {
			// Splits a level number into type and index, e.g. 1003 gives type 10 and index 3,
			// which returns collectionsLevelActivators[3] = 1002.
			int type = i / 100;

			i %= 100;

			if (type <= 0)
				return standartLevelActivators[i];

			if (type <= 1)
				return extraLevelActivators[i];

			return collectionsLevelActivators[i];
		}

		public void MoveToGame(Button _button) {
			// The button's GameObject name (e.g. "level_5") is used directly as the scene name.
			CSceneManager.Instance.moveToScene(_button.gameObject.name, false);
		}

		// Добавить в мапсцену при сцене с одной катсценой в начале игры
		public void SetAfterCartooneScene(string sceneName) {
			CProfileManager.SetString("AfterCartooneScene", sceneName);
		}

		public void MoveToCartoon(Button _button) {
			CSceneManager.Instance.moveToScene(_button.name, false);
		}

		public void MoveBackToMenu() {
			CSceneManager.Instance.moveToScene("MainMenuScene", false);
		}

		public void ShowBubble(Button _button) {
			// No bubble for locked buttons or while the left mouse button is held.
			if (!_button.interactable || Input.GetMouseButton(0))
				return;

			bubble.SetActive(true);
			// Drops the six-character "level_" prefix. level_61 shows "1 (A)", and level_105 shows
			// "5" because 105 % 100 is not above 60.
			int levelNum = int.Parse(_button.gameObject.name.Remove(0, 6));
			string text = (levelNum % 100 > 60) ?
				(levelNum - 60).ToString() : (levelNum % 100).ToString();
			if (levelNum > 60) text += " (A)";
			bubble.transform.position = _button.transform.position;
			Text bubbleText = bubble.GetComponentInChildren<Text>();
			Transform texUnderTr = bubble.GetComponentInChildren<Image>().transform;
			bubbleText.text = text;
			bubble.transform.localScale = new Vector3(1f, 1f, 1f);
			texUnderTr.localScale = new Vector3(1f, 1f, 1f);
		}

		public void ShowNamedBubble(Button _button) {
			if (!_button.interactable)
				return;

			bubble.SetActive(true);
			Text bubbleText = bubble.GetComponentInChildren<Text>();
			Transform texUnderTr = bubble.GetComponentInChildren<Image>().transform;
			bubble.transform.position = _button.transform.position;

			// The name is split at its last underscore: "name_x" gives text key "name" and
			// parameter "x".
			int underscore_place = _button.gameObject.name.LastIndexOf('_');
			string textkey = _button.gameObject.name.Remove(underscore_place);
			string param = _button.gameObject.name.Remove(0, textkey.Length + 1);
			bubbleText.text = TextReplaceController.GetTextWithParameter(textkey, param);

			bubble.transform.localScale = new Vector3(1f, 1f, 1f);
			texUnderTr.localScale = new Vector3(1f, 1f, 1f);
		}

		public void ShowBubble(string key) {
			bubble.SetActive(true);
			bubble.transform.position = Vector2.zero;
			bubble.GetComponentInChildren<Text>().text = TextReplaceController.GetText(key);
		}

		public void ShowBubbleNamedButton(Button _button) {
			if (!_button.interactable)
				return;

			bubble.SetActive(true);
			bubble.transform.position = _button.transform.position;
			bubble.transform.localScale = new Vector3(1f, 1f, 1f);
			Text bubbleText = bubble.GetComponentInChildren<Text>();
			bubbleText.transform.localScale = new Vector3(1f, 1f, 1f);
		}

		public void HideGoldStarBubble() {
			GameObject.Find("gold_star_buble").SetActive(false);
		}

		public void PlayLastLevel() {
			int lvl = lastLevels[0];
			string lvlObjName =
				"level_" + lvl;
			// Clicks the button of the last open standard level as if the player pressed it.
			GameObject.Find(lvlObjName).GetComponent<Button>().onClick.Invoke();
		}

		public void Quit() {
			Application.Quit();
		}


		public void HideBubble() {
			if (bubble)
				bubble.SetActive(false);
		}
	}
}
