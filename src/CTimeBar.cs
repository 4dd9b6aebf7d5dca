/*
 * Fills an Image from empty to full over the given seconds, one step per frame, and always ends at
 * exactly 1.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

namespace game {
	/// <summary>
	/// A bar that fills from 0 to 1 over a given time.
	/// </summary>
	public class CTimeBar : MonoBehaviour {
		private Image image;

		protected void Start() {
			image = GetComponent<Image>();
			SetImageFilling(0);
		}

		protected virtual void SetImageFilling(float f) {
			image.fillAmount = f;
		}

		public void StartFilling(float seconds) {
			// A new call stops any running fill, so the bar restarts from empty.
			StopAllCoroutines();
			StartCoroutine(Fill(seconds));
		}

		private IEnumerator Fill(float seconds) {
			for (float t = 0; t < seconds; t += Time.deltaTime) {
				SetImageFilling(t / seconds);
				yield return null;
			}

			SetImageFilling(1);
		}
	}
}
