using System.Collections.Generic;
using UnityEngine;

namespace game {
	/// <summary>
	/// Shows one of its sprites on its SpriteRenderer.
	/// </summary>
	public class CImageHolder : MonoBehaviour {
		public List<Sprite> sprites;

		// An index outside the list shows no sprite.
		public void SetSpriteBy(int index) {
			GetComponent<SpriteRenderer>().sprite = index >= 0 && index < sprites.Count ? sprites[index] : null;
		}
	}
}
