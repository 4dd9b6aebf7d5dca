/*
 * Loads each award's thresholds into a dictionary once, when Instance is first created, and looks
 * them up by short name.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace game {
	/// <summary>
	/// The rising thresholds of each award, read from Resources/award_levels.txt ("short_name=10,50,100").
	/// </summary>
	public class CAwardLevelsHolder {
		public static readonly CAwardLevelsHolder Instance = new CAwardLevelsHolder();

		private readonly Dictionary<string, int[]> levels = new Dictionary<string, int[]>();

		private CAwardLevelsHolder() {
			foreach (string line in Resources.Load<TextAsset>("award_levels").text.Split('\n')) {
				string[] pair = line.Trim().Split('=');
				// Lines without exactly one "=" are skipped, and a later line with the same name
				// replaces the earlier one.
				if (pair.Length == 2)
					levels[pair[0]] = pair[1].Split(',').Select(int.Parse).ToArray();
			}
		}

		public int[] getLevelsByShortName(string shortName) {
			// An unknown name throws KeyNotFoundException.
			return levels[shortName];
		}
	}
}
