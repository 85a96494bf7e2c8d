// Stand-in for Unity's UnityEngine.Time: the host's frames set it (Host.Frame).
namespace UnityEngine;

public static class Time
{
    internal static double t, lvl;
    public static float time => (float)t;
    public static float timeSinceLevelLoad => (float)lvl;
    public static float deltaTime { get; private set; }
    public static float unscaledDeltaTime { get; private set; }
    public static float timeScale { get; set; } = 1f;
    public static int frameCount { get; private set; }

    internal static void Advance(float delta)
    {
        frameCount++;
        unscaledDeltaTime = delta;
        // deltaTime is not capped here, unlike Unity, which limits it to Time.maximumDeltaTime.
        deltaTime = delta * timeScale;
        t += deltaTime; lvl += deltaTime;
    }

    internal static void Reset()
    {
        t = lvl = 0; deltaTime = unscaledDeltaTime = 0f; frameCount = 0; timeScale = 1f;
    }
}
