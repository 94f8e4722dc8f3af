// Engine stand-in (UnityEngine): player preferences kept in a JSON file in Application.persistentDataPath.
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine {
	/// <summary>
	/// Int, float and string values by key. Read lazily from PlayerPrefs.json in Application.persistentDataPath on
	/// first use; Save writes them back there, so a later run (after EngineHost.Reset) sees them.
	/// </summary>
	public static class PlayerPrefs {
		/// <summary>The stored values; a key lives in one of the three maps.</summary>
		private class Store {
			public Dictionary<string, int> ints { get; set; } = new Dictionary<string, int>();
			public Dictionary<string, float> floats { get; set; } = new Dictionary<string, float>();
			public Dictionary<string, string> strings { get; set; } = new Dictionary<string, string>();
		}

		private static Store sStore;

		private static string filePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); } }

		private static Store store {
			get {
				if(sStore == null) {
					sStore = File.Exists(filePath) ? JsonSerializer.Deserialize<Store>(File.ReadAllText(filePath)) : new Store();
				}
				return sStore;
			}
		}

		/// <summary>Forgets the values in memory (a new run of the program); the next use reads the file again.</summary>
		internal static void forget() { sStore = null; }

		public static int GetInt(string iKey, int iDefault = 0) {
			int lValue;
			return store.ints.TryGetValue(iKey, out lValue) ? lValue : iDefault;
		}

		public static float GetFloat(string iKey, float iDefault = 0f) {
			float lValue;
			return store.floats.TryGetValue(iKey, out lValue) ? lValue : iDefault;
		}

		public static string GetString(string iKey, string iDefault = "") {
			string lValue;
			return store.strings.TryGetValue(iKey, out lValue) ? lValue : iDefault;
		}

		public static void SetInt(string iKey, int iValue) {
			DeleteKey(iKey);
			store.ints[iKey] = iValue;
		}

		public static void SetFloat(string iKey, float iValue) {
			DeleteKey(iKey);
			store.floats[iKey] = iValue;
		}

		public static void SetString(string iKey, string iValue) {
			DeleteKey(iKey);
			store.strings[iKey] = iValue;
		}

		public static bool HasKey(string iKey) {
			return store.ints.ContainsKey(iKey) || store.floats.ContainsKey(iKey) || store.strings.ContainsKey(iKey);
		}

		public static void DeleteKey(string iKey) {
			store.ints.Remove(iKey);
			store.floats.Remove(iKey);
			store.strings.Remove(iKey);
		}

		public static void DeleteAll() { sStore = new Store(); }

		/// <summary>Writes every value to the file.</summary>
		public static void Save() {
			Directory.CreateDirectory(Application.persistentDataPath);
			File.WriteAllText(filePath, JsonSerializer.Serialize(store));
		}
	}
}
