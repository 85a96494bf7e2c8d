// Stand-in for Unity's UnityEngine.PlayerPrefs: kept in "unity-prefs.txt" under persistentDataPath
// (one key<TAB>value line each), read and written on every call so values persist across runs.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        static string FilePath => Path.Combine(Application.persistentDataPath, "unity-prefs.txt");

        static string Get(string key) => PrefsFile.Read(FilePath).TryGetValue(key, out string v) ? v : null;

        static void Set(string key, string value)
        {
            var all = PrefsFile.Read(FilePath);
            if (value == null) all.Remove(key); else all[key] = value;
            PrefsFile.Write(FilePath, all);
        }

        /// <summary>
        /// Only int values are offered; Unity's PlayerPrefs also stores floats and strings and has
        /// DeleteKey and Save.
        /// </summary>
        public static bool HasKey(string key) => Get(key) != null;
        public static int GetInt(string key, int defaultValue = 0) =>
            int.TryParse(Get(key), NumberStyles.Integer, CultureInfo.InvariantCulture, out int v) ? v : defaultValue;
        public static void SetInt(string key, int value) => Set(key, value.ToString(CultureInfo.InvariantCulture));
    }

    // The key<TAB>value file shared by the preference stand-ins (tabs, newlines and '\' escaped).
    internal static class PrefsFile
    {
        public static Dictionary<string, string> Read(string path)
        {
            var all = new Dictionary<string, string>();
            if (!File.Exists(path)) return all;
            foreach (string line in File.ReadAllLines(path))
            {
                int tab = line.IndexOf('\t');
                if (tab > 0) all[Unescape(line.Substring(0, tab))] = Unescape(line.Substring(tab + 1));
            }
            return all;
        }

        public static void Write(string path, Dictionary<string, string> all)
        {
            var sb = new StringBuilder();
            foreach (var kv in all) sb.Append(Escape(kv.Key)).Append('\t').Append(Escape(kv.Value)).Append('\n');
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllText(path, sb.ToString());
        }

        static string Escape(string s) =>
            s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r");

        static string Unescape(string s)
        {
            var sb = new StringBuilder();
            for (int i = 0; i < s.Length; i++)
            {
                char c = s[i];
                if (c == '\\' && i + 1 < s.Length)
                {
                    c = s[++i];
                    c = c == 't' ? '\t' : c == 'n' ? '\n' : c == 'r' ? '\r' : c;
                }
                sb.Append(c);
            }
            return sb.ToString();
        }
    }
}
