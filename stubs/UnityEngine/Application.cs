// Stand-in for Unity's UnityEngine.Application, Screen and RuntimePlatform, read from environment settings.
using System.IO;

namespace UnityEngine;

public enum RuntimePlatform { OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13, LinuxEditor = 16 }

public static class Application
{
    public static string persistentDataPath
    {
        get
        {
            var p = Host.Setting("UNITY_PERSISTENT_DATA_PATH", Path.Combine(Path.GetTempPath(), "game-persistent"));
            Directory.CreateDirectory(p);
            return p;
        }
    }
    public static bool isEditor => false;
    public static bool isPlaying => true;
    public static RuntimePlatform platform => RuntimePlatform.Android;
    public static int targetFrameRate { get; set; } = -1;
    public static void Quit() => Host.QuitRequested = true;
    public static void OpenURL(string url) => Debug.Log("Application.OpenURL: " + url);
}

public static class Screen
{
    public static int width => Host.Number("UNITY_SCREEN_WIDTH", 1920);
    public static int height => Host.Number("UNITY_SCREEN_HEIGHT", 1080);
}
