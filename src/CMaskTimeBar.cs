/*
 * Time bar that shows fill by setting a SpriteMask's alpha cutoff.
 */
using UnityEngine;

namespace game {
	public class CMaskTimeBar : CTimeBar {
		private SpriteMask mask;

		private void Start() {
			mask = GetComponent<SpriteMask>();
			base.Start();
		}

		protected override void SetImageFilling(float f) {
			mask.alphaCutoff = f;
		}
	}
}
