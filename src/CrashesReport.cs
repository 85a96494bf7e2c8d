/*
 * Works in debug builds only and draws a row of debug buttons: one toggles display of the crash
 * log file, one resets achievements and one deletes local files. On every OnGUI pass it also
 * rebuilds a text from all CrashReport.reports entries, one "time text" line each. When there is
 * at least one report, that text overwrites CrashLog.txt in persistentDataPath.
 */
using UnityEngine;
using System.IO;

public class CrashesReport : MonoBehaviour {

    string result;
    string path;
    bool showLog;

    void Awake()
    {
        path = Path.Combine(Application.persistentDataPath, @"CrashLog.txt");
    }

    void OnGUI()
    {
        if (Debug.isDebugBuild)
        {
            var reports = CrashReport.reports;
            if (GUI.Button(new Rect(0, 0, 150, 70), "Crash Report"))
            {
                showLog = !showLog;
            }
            if (showLog)
            {
                GUILayout.BeginHorizontal();
                if (File.Exists(path))
                {
                    GUILayout.Label(File.ReadAllText(path));
                }
                GUILayout.EndHorizontal();
            }

            if (GUI.Button(new Rect(160, 0, 150, 70), "Reset Achievements"))
            {
                AchievementManager.ResetAchievements();
            }

            result = "";
            foreach (var r in reports)
            {
                result += r.time + " " + r.text + "\n";
            }

            if (!(result == null || result == ""))
            {
                File.WriteAllText(path, result);
            }

            if (GUI.Button(new Rect(310, 0, 150, 70), "Delete Local Files"))
            {
                string dir = Application.persistentDataPath;
                if (Directory.Exists(dir))
                {
                    // Only files directly in the folder are deleted, CrashLog.txt included;
                    // subfolders are left alone.
                    string[] files = Directory.GetFiles(dir);
                    for (int i = 0; i < files.Length; i++)
                    {
                        Debug.Log("Deleting " + files[i] + "From IOS device");
                        File.Delete(files[i]);
                    }
                }
            }
        }
    }
}
