/*
 * Player profile holding a name, difficulty and a string-to-int property table that the XML save
 * stores. Missing keys read as 0, so callers can treat an absent medal or flag as not earned or
 * not set.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using UnityEngine;

namespace game {
	[Serializable]
	public class CUserProfile {
		public DIFFICULTY_NAMES Difficulty;

		public string User_name = "player";

		public XmlSerializableDictionaryStringInt
			propertyDictionary = new XmlSerializableDictionaryStringInt(); // nececcary to add in save and load system!!!

		public CUserProfile() {
			propertyDictionary.Add("sound_volume", 50);
			propertyDictionary.Add("music_volume", 50);
			propertyDictionary.Add("isSystemCursor", 0);
			propertyDictionary.Add("isShowHint", 1);
		}

		/// <summary>
		/// Copies only the two volume settings; the cursor and hint defaults are reset and all
		/// other properties start empty.
		/// </summary>
		public CUserProfile(CUserProfile sample) {
			propertyDictionary.Add("sound_volume", sample.propertyDictionary["sound_volume"]);
			propertyDictionary.Add("music_volume", sample.propertyDictionary["music_volume"]);
			propertyDictionary.Add("isSystemCursor", 0);
			propertyDictionary.Add("isShowHint", 1);
		}

		/*
		=========================================
		        Основные свойства игрока
		=========================================
		*/
		public int getProperty(string _name) {
			if (!propertyDictionary.ContainsKey(_name)) {
				return 0;
			}

			return propertyDictionary[_name];
		}

		public void setProperty(string _name, int _value) {
			// Removing first lets Add overwrite an existing key without a duplicate-key exception.
			propertyDictionary.Remove(_name);
			propertyDictionary.Add(_name, _value);
		}

		public void showValues() {
			foreach (KeyValuePair<string, int> item in propertyDictionary)
				Debug.Log(": " + item.Key + "   " + item.Value);
		}

		public void removeAllProperty() {
			// Also removes the volume and hint defaults, which then read as 0.
			propertyDictionary.Clear();
		}
	}
}
