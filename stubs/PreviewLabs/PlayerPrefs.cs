// Stand-in for the PreviewLabs.PlayerPrefs plug-in: key-value preferences loaded lazily from a file
// under persistentDataPath and cached; changes reach the disk on Flush. "System" keys have a store
// and file of their own. The cache is dropped on Host.OnReset (unflushed changes are lost, as when
// an app is killed), so the next read comes from disk.
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using UnityEngine;

namespace PreviewLabs
{
    public static class PlayerPrefs
    {
        class Store
        {
            readonly string file;
            Dictionary<string, string> values;
            public Store(string file) { this.file = file; }
            string FilePath => Path.Combine(Application.persistentDataPath, file);
            public Dictionary<string, string> Values => values ?? (values = PrefsFile.Read(FilePath));
            public void Flush() { if (values != null) PrefsFile.Write(FilePath, values); }
            public void Drop() { values = null; }
        }

        static readonly Store prefs = new Store("previewlabs-prefs.txt");
        static readonly Store system = new Store("previewlabs-system-prefs.txt");

        static PlayerPrefs() { Host.OnReset += () => { prefs.Drop(); system.Drop(); }; }

        public static void DeleteAll() => prefs.Values.Clear();
        public static void SystemDeleteAll() => system.Values.Clear();

        public static void Flush()
        {
            prefs.Flush();
            system.Flush();
        }

        public static bool SystemGetBool(string key, bool defaultValue) =>
            system.Values.TryGetValue(key, out string v) && bool.TryParse(v, out bool b) ? b : defaultValue;

        public static float SystemGetFloat(string key, float defaultValue = 0f) =>
            system.Values.TryGetValue(key, out string v) && float.TryParse(v, NumberStyles.Float, CultureInfo.InvariantCulture, out float f)
                ? f : defaultValue;

        public static void SystemSetBool(string key, bool value) => system.Values[key] = value ? "True" : "False";
        public static void SystemSetFloat(string key, float value) => system.Values[key] = value.ToString(CultureInfo.InvariantCulture);
    }
}
