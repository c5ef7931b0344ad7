// Stand-in for the Unity engine's PlayerPrefs: kept in memory; Save writes them, one "key=int:value"
// or "key=float:value" line each, to ~/.config/unity3d/DefaultCompany/Game/prefs (under
// $XDG_CONFIG_HOME when set), which the next run reads.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        static Dictionary<string, object> values;

        public static string path
        {
            // Company and product are fixed folder names here; Unity takes them from the project's
            // player settings.
            get { return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData, Environment.SpecialFolderOption.DoNotVerify), "unity3d", "DefaultCompany", "Game", "prefs"); }
        }

        static Dictionary<string, object> Values
        {
            get
            {
                if (values != null) return values;
                values = new Dictionary<string, object>();
                if (!File.Exists(path)) return values;
                foreach (var line in File.ReadAllLines(path))
                {
                    var parts = line.Split('=', 2);
                    var typed = parts.Length == 2 ? parts[1].Split(':', 2) : new string[0];
                    if (typed.Length < 2) continue;
                    if (typed[0] == "int" && int.TryParse(typed[1], NumberStyles.Integer, CultureInfo.InvariantCulture, out var i)) values[parts[0]] = i;
                    if (typed[0] == "float" && float.TryParse(typed[1], NumberStyles.Float, CultureInfo.InvariantCulture, out var f)) values[parts[0]] = f;
                }
                return values;
            }
        }

        /// <summary>Every saved key with its value, for the host to show.</summary>
        public static IEnumerable<KeyValuePair<string, object>> entries { get { return Values.OrderBy(e => e.Key); } }

        public static int GetInt(string key, int defaultValue = 0)
        {
            return Values.TryGetValue(key, out var v) && v is int i ? i : defaultValue;
        }

        public static float GetFloat(string key, float defaultValue = 0f)
        {
            return Values.TryGetValue(key, out var v) && v is float f ? f : defaultValue;
        }

        public static void SetInt(string key, int value) { Values[key] = value; }

        public static void SetFloat(string key, float value) { Values[key] = value; }

        public static void DeleteAll() { Values.Clear(); }

        public static void Save()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllLines(path, entries.Select(e => e.Key + "=" + (e.Value is int ? "int:" : "float:")
                + Convert.ToString(e.Value, CultureInfo.InvariantCulture)));
        }
    }
}
