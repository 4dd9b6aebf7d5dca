using System.IO;
using System.Xml.Serialization;
using UnityEngine;

namespace game {
	/// <summary>
	/// The player's profile, kept as an XML file in the persistent data folder.
	/// </summary>
	public static class CProfileManager {
		private static CUserProfile profile;

		private static string FilePath => Path.Combine(Application.persistentDataPath, "profile.xml");

		// Read on first use; a new profile when no file has been saved yet.
		private static CUserProfile Profile {
			get {
				if (profile == null)
					profile = File.Exists(FilePath) ? Load() : new CUserProfile();
				return profile;
			}
		}

		public static DIFFICULTY_NAMES CurrentProfileDifficulty {
			get => Profile.Difficulty;
			set => Profile.Difficulty = value;
		}

		private static CUserProfile Load() {
			using (var stream = File.OpenRead(FilePath))
				return (CUserProfile)new XmlSerializer(typeof(CUserProfile)).Deserialize(stream);
		}

		public static void saveProfile() {
			Directory.CreateDirectory(Application.persistentDataPath);
			using (var stream = File.Create(FilePath))
				new XmlSerializer(typeof(CUserProfile)).Serialize(stream, Profile);
		}

		public static int getProperty(string name) {
			return Profile.getProperty(name);
		}

		public static void setProperty(string name, int value) {
			Profile.setProperty(name, value);
		}

		// The settings (volumes, cursor, hints) live in the same dictionary, seeded by the profile.
		public static int getCommonProperty(string name) {
			return Profile.getProperty(name);
		}

		public static void setCommonProperty(string name, int value) {
			Profile.setProperty(name, value);
		}

		public static void SetString(string key, string value) {
			PlayerPrefs.SetString(key, value);
		}
	}
}
