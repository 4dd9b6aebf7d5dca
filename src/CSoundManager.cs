using System.Collections;
using UnityEngine;

namespace game {
	/// <summary>
	/// The scene's music (its AudioSource) and the game's sounds, at the profile's volumes.
	/// </summary>
	public static class CSoundManager {
		private static AudioSource music;
		private static AudioClip sceneClip;

		public static float musicVolume => CProfileManager.getCommonProperty("music_volume") / 100f;

		// Remembers the scene's clip, as its source may play other music meanwhile.
		public static void StopSceneMusic() {
			music = Object.FindObjectOfType<AudioSource>();
			sceneClip = music.clip;
			music.Stop();
		}

		public static void StartSceneMusic() {
			music.clip = sceneClip;
			music.volume = musicVolume;
			music.Play();
		}

		public static void StartSound(MonoBehaviour owner, AudioSource source, AudioClip clip, float delay) {
			owner.StartCoroutine(PlaySound(source, clip, delay));
		}

		private static IEnumerator PlaySound(AudioSource source, AudioClip clip, float delay) {
			yield return new WaitForSeconds(delay);
			source.volume = CProfileManager.getCommonProperty("sound_volume") / 100f;
			source.clip = clip;
			source.Play();
		}
	}
}
