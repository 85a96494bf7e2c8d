// Stand-in for Unity's UnityEngine.SceneManagement: no scene files; a load takes effect at the end of the frame (Host.Frame).
using System;
using UnityEngine.Events;

namespace UnityEngine.SceneManagement;

/// <summary>
/// Unity also has Additive; only Single exists here.
/// </summary>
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
    public static void LoadScene(string sceneName) => LoadSceneAsync(sceneName);

    public static AsyncOperation LoadSceneAsync(string sceneName)
    {
        var op = new AsyncOperation();
        Host.pendingScene = sceneName;
        Host.pendingOps.Add(op);
        return op;
    }

    internal static void Clear() => sceneLoaded = null;

    internal static void Raise(Scene scene)
    {
        if (sceneLoaded == null) return;
        foreach (UnityAction<Scene, LoadSceneMode> h in sceneLoaded.GetInvocationList())
            try { h(scene, LoadSceneMode.Single); } catch (Exception e) { Debug.LogError(e); }
    }
}
