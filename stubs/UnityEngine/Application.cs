// Stand-in for Unity's UnityEngine.Application and Screen, read from environment settings.
using System.IO;

namespace UnityEngine;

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
    public static int targetFrameRate { get; set; } = -1;
    /// <summary>
    /// Only sets Host.QuitRequested, unlike Unity, whose Quit shuts the player down.
    /// </summary>
    public static void Quit() => Host.QuitRequested = true;
    public static void OpenURL(string url) => Debug.Log("Application.OpenURL: " + url);
}

public static class Screen
{
    public static int width => Host.Number("UNITY_SCREEN_WIDTH", 1920);
    public static int height => Host.Number("UNITY_SCREEN_HEIGHT", 1080);
}
