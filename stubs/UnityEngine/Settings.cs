// Stand-in for Unity's global settings: Physics, QualitySettings, RenderSettings and Cursor. Values only; each
// goes back to its default on Host.Reset.
namespace UnityEngine
{
    public static class Physics
    {
        public static Vector3 gravity { get; set; } = new Vector3(0f, -9.81f, 0f);
        static Physics() { Host.OnReset += () => gravity = new Vector3(0f, -9.81f, 0f); }
    }

    public static class QualitySettings
    {
        public static float shadowDistance { get; set; } = 150f;
        public static int vSyncCount { get; set; } = 1;
        static QualitySettings() { Host.OnReset += () => { shadowDistance = 150f; vSyncCount = 1; }; }
    }

    public static class RenderSettings
    {
        public static bool fog { get; set; }
        static RenderSettings() { Host.OnReset += () => fog = false; }
    }

    public enum CursorLockMode { None }

    public static class Cursor
    {
        public static CursorLockMode lockState { get; set; }
        static Cursor() { Host.OnReset += () => lockState = CursorLockMode.None; }
    }
}
