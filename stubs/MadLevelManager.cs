// Replacement for the MadLevelManager level-select library: the saved completion of a level and the level list.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace MadLevelManager {

	public static class MadLevelProfile {

		public static void SetCompleted (string levelName, bool completed) {
			PlayerPrefs.SetInt (levelName + "_completed", completed ? 1 : 0);
		}
	}

	public static class MadLevel {

		public enum Type { Other, Level, Extra }

		// The game's scenes in order, each with its type; the host sets it.
		public static List<(string name, Type type)> levels = new List<(string, Type)> ();

		public static bool HasNext (Type levelType) {
			int current = levels.FindIndex (l => l.name == Application.loadedLevelName);
			return levels.Skip (current + 1).Any (l => l.type == levelType);
		}
	}
}
