/*
 * Music-room panel: plays the soundtrack clips through the scene's AudioSource, copies tracks into
 * a personal-folder directory and opens that folder. The scene music is paused while the panel is
 * enabled and restarted when it is disabled. Only one play button shows the stop sprite at a time,
 * tracked by lastImage.
 */
using System;
using System.Diagnostics;
using System.IO;
using UnityEngine;
using UnityEngine.UI;

using Debug = UnityEngine.Debug;

namespace game {
	public class CMusicPanelController : MonoBehaviour {
		public string resource_path = "assets\\music";

		public Sprite playSprite;
		public Sprite stopSprite;


		public AudioClip[] AudioClips;
		public GameObject SaveText;

		private AudioSource audioSource;
		private Image lastImage;
		private string document_path;


		private void Awake() {
			// The target folder is the user's personal folder plus the product name and "_OST". It
			// is created at startup so goToFolder has something to open.
			document_path = Environment.GetFolderPath(Environment.SpecialFolder.Personal, Environment.SpecialFolderOption.DoNotVerify);
			SaveText.GetComponent<Text>().text =
				TextReplaceController.GetTextWithParameter("saveTo", Application.productName + "_OST");
			document_path = Path.Combine(document_path, Application.productName + "_OST");
			Directory.CreateDirectory(document_path);
			audioSource = FindObjectOfType<AudioSource>();
		}

		private void OnEnable() {
			lastImage = null;
			CSoundManager.StopSceneMusic();
			audioSource.volume = CSoundManager.musicVolume;
			SaveText.SetActive(false);
		}

		private void OnDisable() {
			stopMusic();
			CSoundManager.StartSceneMusic();
		}

		public void playBottonClick(Image img) {
			bool play = img.sprite == playSprite;
			// The seventh character of the image name must be a digit; it indexes AudioClips.
			int num = int.Parse(img.name[6].ToString());
			if (play)
				playMusic(num);
			else
				stopMusic();

			if (play)
				img.sprite = stopSprite;
			else
				img.sprite = playSprite;

			lastImage = img;
		}

		private void stopMusic() {
			audioSource.Stop();

			if (lastImage != null)
				lastImage.sprite = playSprite;

			lastImage = null;
		}

		private void playMusic(int index) {
			// Stopping first resets the previous button to the play sprite before the clicked one
			// is switched to stop.
			stopMusic();
			audioSource.clip = AudioClips[index];
			audioSource.Play();
		}

		public void goToFolder() {
			if (!Directory.Exists(document_path))
				Directory.CreateDirectory(document_path);

			Process.Start(new ProcessStartInfo(document_path) { UseShellExecute = true });
		}

		public void copyFile(Button button) {
			SaveText.SetActive(true);

			if (!Directory.Exists(document_path))
				Directory.CreateDirectory(document_path);

			// Copies from resource_path, a path relative to the working directory, only when the
			// source exists and the target does not, so existing files are never overwritten.
			string file = Path.DirectorySeparatorChar + button.name + ".mp3";

			if (!File.Exists(document_path + file))
				if (File.Exists(resource_path + file))
					File.Copy(resource_path + file, document_path + file);
		}
	}
}
