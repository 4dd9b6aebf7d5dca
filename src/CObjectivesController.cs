/*
 * Builds the level's objective list from CLevelConfig and keeps each objective's remaining count
 * up to date. Objectives track either a named object in a given stage or an inventory sprite.
 * Changes redraw the text rows, and completing every objective completes the level.
 * Level-controller events drive the updates through the two UpdateReadyInfo overloads.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Interactable;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace game {
	[Serializable]
	public class CObective {
		public Sprite inventory_name;
		public int need_count;
		/// <summary>
		/// Remaining amount: need_count minus what the level controller currently counts.
		/// </summary>
		public int current_count;
		public bool ready;
		public string object_name = string.Empty;
		public string object_stage = string.Empty;
		public string dict_text = string.Empty;
	}

	public class CObjectivesController : MonoBehaviour {
		public List<CObective> objectives;
		public List<Text> objectives_text;
		public bool isShowAfterReady = true;
		public bool isDecreaseCount;
		public AudioClip TaskReady;
		private AudioSource audioSource;

		private void Awake() {
			transform.Find("level_number_text").GetComponent<Text>().text =
				TextReplaceController.GetLevelName(GameController.Current_level_number);

			audioSource = gameObject.AddComponent<AudioSource>();

			// Without a level config no listeners are added and the serialized objectives are left
			// as they are.
			if (!CLevelConfig.Instance || (CLevelConfig.Instance.objectives == null))
				return;

			objectives = CLevelConfig.Instance.objectives;
			CInteractableObject[] objects = FindObjectsOfType<CInteractableObject>();

			foreach (CObective item in objectives) {
				// Replaces the key with the localized text, prefixed with spaces; the text may
				// contain "#p" for the count.
				item.dict_text = "        " + TextReplaceController.GetTextByKey(item.dict_text);

				// A negative need_count asks for a computed target: the number of interactable
				// objects with that name, or else the total of this resource across all objects'
				// stage inputs.
				if (item.need_count < 0) {
					item.need_count = 0;

					if (item.object_name != string.Empty) {
						foreach (CInteractableObject obj in objects)
							if (obj.Name == item.object_name)
								item.need_count++;
					} else {
						foreach (CInteractableObject obj in objects)
						foreach (Stage state in obj.Stages)
							item.need_count += state.Incom.Resources[item.inventory_name];
					}
				}

				item.current_count = item.need_count;
			}

			CLevelController.Instance.OnResourceCountChange.AddListener(UpdateReadyInfo);
			CLevelController.Instance.OnObjectStateChange.AddListener(UpdateReadyInfo);

			for (int i = 0; i < objectives_text.Count; i++)
				objectives_text[i].text = string.Empty;

			RewriteAllObjectives();
		}

		public void UpdateReadyInfo(string UpdateObjectName) {
			bool isRewrite = false;

			for (int i = 0; i < objectives.Count; i++) {
				CObective obj = objectives[i];

				// Handles object objectives only, and only the one named by the event. Inventory
				// objectives are handled by the parameterless overload.
				if (obj.ready || String.IsNullOrEmpty(obj.object_name) || UpdateObjectName != obj.object_name)
					continue;

				int n = CLevelController.Instance.GetObjectCount(obj.object_name, obj.object_stage);

				// Redraws only if a count changed: need 5 and 2 found gives 3 remaining.
				isRewrite |= (obj.current_count != (obj.need_count - n));
				obj.current_count = obj.need_count - n;

				if (obj.current_count <= 0) {
					obj.ready = true;
					CompleteObjective(i);
				}
			}

			if (isRewrite)
				RewriteAllObjectives();
		}

		public void UpdateReadyInfo() {
			bool isRewrite = false;

			for (int i = 0; i < objectives.Count; i++) {
				CObective obj = objectives[i];

				if (obj.ready || !obj.inventory_name)
					continue;

				int n = CLevelController.Instance.GetInventoryObjectCount(obj.inventory_name);

				isRewrite |= (obj.current_count != (obj.need_count - n));
				obj.current_count = obj.need_count - n;

				if (obj.current_count <= 0) {
					obj.ready = true;
					CompleteObjective(i);
				}
			}

			if (isRewrite)
				RewriteAllObjectives();
		}

		private void RewriteAllObjectives() {
			int index = 0;

			// Ready objectives are skipped when isShowAfterReady is off, so text rows shift up.
			// Unused rows are then hidden.
			for (int i = 0; (i < objectives.Count) && (index < objectives_text.Count); i++) {
				if (!isShowAfterReady && objectives[i].ready)
					continue;

				int count = isDecreaseCount ? objectives[i].current_count : objectives[i].need_count;
				objectives_text[index].text = objectives[i].dict_text.Replace("#p", count.ToString());
				index++;
			}

			if (!isShowAfterReady)
				for (; index < objectives_text.Count; index++)
					objectives_text[index].gameObject.SetActive(false);
		}

		private void CompleteObjective(int i) {
			// Indexes text rows by objective position, which lines up only when rows are not
			// shifted, i.e. when isShowAfterReady is on.
			if (isShowAfterReady)
				objectives_text[i].transform.GetChild(0).gameObject.SetActive(true);

			if (TaskReady)
				CSoundManager.StartSound(this, audioSource, TaskReady, 0);

			int count = objectives.Count(obj => obj.ready);

			// The level completes when every objective is ready.
			if (count >= objectives.Count)
				CLevelController.Instance.SetLevelComplete();
		}
	}
}
