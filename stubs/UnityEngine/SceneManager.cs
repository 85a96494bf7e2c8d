// Stand-in for Unity's UnityEngine.SceneManagement: no scene files; a load takes effect at the end of the frame (Host.Frame).
using System;
using UnityEngine.Events;

namespace UnityEngine.SceneManagement;

public enum LoadSceneMode { Single = 0 }

public struct Scene
{
    internal Scene(string name) { this.name = name; }
    public string name { get; }
}

public static class SceneManager
{
    public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;

    public static Scene GetActiveScene() => new Scene(Host.scene);
    public static void LoadScene(string sceneName) => LoadScene(sceneName, LoadSceneMode.Single);
    public static void LoadScene(string sceneName, LoadSceneMode mode) => LoadSceneAsync(sceneName, mode);

    public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode = LoadSceneMode.Single)
    {
        var op = new AsyncOperation();
        Host.pendingScene = sceneName;
        Host.pendingMode = mode;
        Host.pendingOps.Add(op);
        return op;
    }

    internal static void Clear() => sceneLoaded = null;

    internal static void Raise(Scene scene, LoadSceneMode mode)
    {
        if (sceneLoaded == null) return;
        foreach (UnityAction<Scene, LoadSceneMode> h in sceneLoaded.GetInvocationList())
            try { h(scene, mode); } catch (Exception e) { Debug.LogError(e); }
    }
}
