// A plain stand-in for the Unity engine (not a rebuild): PlayerPrefs in a plain key=value file (a
// float is written with an f). Its path is a setting: PlayerPrefs.path, by default the environment
// variable PLAYERPREFS_PATH or playerprefs.txt in the working folder. It is read at first use and
// written on Save and when the application quits.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        public static string path = Environment.GetEnvironmentVariable("PLAYERPREFS_PATH") ?? "playerprefs.txt";
        static Dictionary<string, object> values;

        static Dictionary<string, object> Values
        {
            get
            {
                if (values != null) return values;
                values = new Dictionary<string, object>();
                if (!File.Exists(path)) return values;
                foreach (var line in File.ReadAllLines(path))
                {
                    int eq = line.IndexOf('=');
                    if (eq < 0) continue;
                    string key = line.Substring(0, eq), v = line.Substring(eq + 1);
                    if (v.EndsWith("f")) values[key] = float.Parse(v.TrimEnd('f'), CultureInfo.InvariantCulture);
                    else values[key] = int.Parse(v, CultureInfo.InvariantCulture);
                }
                return values;
            }
        }

        public static int GetInt(string key) { return Values.TryGetValue(key, out var v) && v is int i ? i : 0; }
        public static float GetFloat(string key) { return Values.TryGetValue(key, out var v) && v is float f ? f : 0f; }
        public static void SetInt(string key, int value) { Values[key] = value; }
        public static void SetFloat(string key, float value) { Values[key] = value; }

        public static void Save()
        {
            var lines = new List<string>();
            foreach (var pair in Values)
                lines.Add(pair.Key + "=" + (pair.Value is float f ? f.ToString("R", CultureInfo.InvariantCulture) + "f" : ((int)pair.Value).ToString(CultureInfo.InvariantCulture)));
            File.WriteAllLines(path, lines);
        }

        // Forgets what was read, so that the next use reads the file again.
        internal static void Reset() { values = null; }
    }
}
