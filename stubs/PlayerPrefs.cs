/*
 * Stands in for Unity's PlayerPrefs: int, float and string values by key. Save writes them all to
 * PlayerPrefs.txt in the working directory; they are read from it on first use.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine {
	public class PlayerPrefsException : Exception {
		public PlayerPrefsException(string error) : base(error) { }
	}

	public static class PlayerPrefs {
		private const string file = "PlayerPrefs.txt";
		private static Dictionary<string, object> values;

		private static Dictionary<string, object> Values {
			get {
				if (values == null) {
					values = new Dictionary<string, object>();
					foreach (string[] entry in File.Exists(file) ? File.ReadAllLines(file).Select(line => line.Split('\t', 3)) : new string[0][]) {
						values[entry[0]] = entry[1] == "int" ? int.Parse(entry[2], CultureInfo.InvariantCulture)
							: entry[1] == "float" ? float.Parse(entry[2], CultureInfo.InvariantCulture) : (object)entry[2];
					}
				}
				return values;
			}
		}

		public static void SetInt(string key, int value) {
			Values[key] = value;
		}

		public static void SetFloat(string key, float value) {
			Values[key] = value;
		}

		public static void SetString(string key, string value) {
			Values[key] = value;
		}

		public static int GetInt(string key) => _Get(key, 0);
		public static float GetFloat(string key) => _Get(key, 0f);
		public static string GetString(string key) => _Get(key, "");

		public static bool HasKey(string key) => Values.ContainsKey(key);

		public static void DeleteKey(string key) {
			Values.Remove(key);
		}

		public static void DeleteAll() {
			Values.Clear();
		}

		/// <summary>
		/// Unity keeps prefs in platform storage and also saves them on quit; this stub writes them
		/// only when Save is called, to a tab-separated text file read back on first access.
		/// </summary>
		public static void Save() {
			File.WriteAllLines(file, Values.Select(pair => pair.Key + "\t" + (pair.Value is int ? "int" : pair.Value is float ? "float" : "string")
				+ "\t" + Convert.ToString(pair.Value, CultureInfo.InvariantCulture)));
		}

		private static T _Get<T>(string key, T missing) => Values.TryGetValue(key, out object value) && value is T found ? found : missing;
	}
}
