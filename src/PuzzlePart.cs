/*
 * A per-level collectible. When enabled, it hides itself if the profile already records it for the
 * current level, except on level 0. Clicking it while the game runs records and saves it, and
 * shows the level controller's new puzzle panel for four seconds. The first text is shown only on
 * the first pickup ever.
 */
using System.Collections;
using UnityEngine;

namespace game{

public class PuzzlePart : MonoBehaviour
{	
	private int current_level = 1;

	void OnEnable ()
	{
		current_level = GameController.Current_level_number;
		if (current_level == 0) {
			return;
		}
		
		if (CProfileManager.getProperty("Owl (" + current_level + ")") != 0) {
			gameObject.SetActive(false);
			return;
		}
	}
	
	static public IEnumerator showPanel(GameObject panel)
	{
		// show the panel
		panel.SetActive(true);

		yield return new WaitForSeconds(4);

		// then hide it
		panel.SetActive(false);
	}
	
	public void OnMouseUp()
	{
		// Clicks are ignored while the time scale is zero.
		if (Time.timeScale == 0) {
			return;
		}
		
		Transform new_puzzle_panel = CLevelController.Instance.transform.Find ("new_puzzle_panel");
		
		// On the first pickup ever, the profile flags are set and the extra first-time text is
		// shown.
		if (CProfileManager.getProperty("first_puzzle") == 0) {
			CProfileManager.setProperty ("first_puzzle", 1);
			CProfileManager.setProperty ("puzzle_attention", 1);
			new_puzzle_panel.Find ("first_text").gameObject.SetActive (true);
		}
		
		StartCoroutine (showPanel(new_puzzle_panel.gameObject));
		
		// Save settings
		CProfileManager.setProperty("Owl (" + current_level + ")", 1);
		CProfileManager.saveProfile();
	}
}
}
