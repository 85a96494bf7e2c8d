// Stand-in for the Unity engine's own part (no Unity type): the frame loop, messages, coroutines, destruction, scene loads.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine;

public static class Host
{
    public static event Action OnReset;
    public static List<string> Log { get; } = new List<string>();
    public static bool QuitRequested { get; set; }
    internal static Vector2? ClickPosition { get; private set; }
    public static void Click(float x, float y) => ClickPosition = new Vector2(x, y);
    internal static string ResourcesPath => Path.Combine(AppContext.BaseDirectory, "Resources");

    internal static readonly List<GameObject> objects = new List<GameObject>();
    internal static readonly List<Coroutine> routines = new List<Coroutine>();
    internal static readonly List<(Object obj, double at)> destroys = new List<(Object, double)>();
    internal static string scene = "", pendingScene;
    internal static readonly List<AsyncOperation> pendingOps = new List<AsyncOperation>();

    public static void Reset()
    {
        foreach (var g in objects.ToArray()) DestroyNow(g);
        objects.Clear(); routines.Clear(); destroys.Clear(); pendingOps.Clear();
        pendingScene = null; scene = "";
        Time.Reset();
        Application.targetFrameRate = -1;
        Resources.cache.Clear();
        RenderTexture.active = null;
        SceneManager.Clear();
        Log.Clear();
        Random.InitState(0);
        ClickPosition = null;
        QuitRequested = false;
        OnReset?.Invoke();
    }

    public static void Frames(int count, float delta = 1f / 30f) { for (int i = 0; i < count; i++) Frame(delta); }

    public static bool RunUntil(Func<bool> done, float delta = 1f / 30f, float timeoutSeconds = 10f)
    {
        var clock = Stopwatch.StartNew();
        while (!done())
        {
            if (clock.Elapsed.TotalSeconds > timeoutSeconds) return done();
            Frame(delta);
        }
        return true;
    }

    /// <summary>
    /// No FixedUpdate or physics step is run in this frame, unlike Unity's player loop.
    /// </summary>
    public static void Frame(float delta = 1f / 30f)
    {
        Time.Advance(delta);
        var mbs = Live<MonoBehaviour>().ToArray();
        foreach (var m in mbs) if (m.isActiveAndEnabled && !m.started) Begin(m);
        foreach (var m in mbs) if (m.isActiveAndEnabled) { if (!m.started) Begin(m); Send(m, "Update"); }
        Resume(false);
        foreach (var m in mbs) if (m.isActiveAndEnabled && m.started) Send(m, "LateUpdate");
        foreach (var cam in Camera.allCameras)
        {
            var own = cam.GetComponents<MonoBehaviour>();
            // OnRenderImage gets two new, blank render textures each frame; in Unity the source
            // holds the camera's rendered image.
            object[] none = { }, images = { new RenderTexture(cam.pixelWidth, cam.pixelHeight, 24), new RenderTexture(cam.pixelWidth, cam.pixelHeight, 24) };
            foreach (var (msg, args) in new[] { ("OnPreRender", none), ("OnRenderImage", images), ("OnPostRender", none) })
                foreach (var m in own) if (m.isActiveAndEnabled) Send(m, msg, args);
        }
        // OnGUI runs once a frame here; Unity calls it several times a frame, once for each GUI
        // event such as layout and repaint.
        foreach (var m in Live<MonoBehaviour>().ToArray()) if (m.isActiveAndEnabled) Send(m, "OnGUI");
        ClickPosition = null;
        Resume(true);
        // Delayed destroys are done here after rendering and OnGUI; Unity finishes them after the
        // Update loop but before rendering.
        var due = destroys.Where(d => d.at <= Time.t + 1e-6).ToList();
        destroys.RemoveAll(due.Contains);
        foreach (var d in due) DestroyNow(d.obj);
        if (pendingScene != null) LoadPending();
    }

    static void Begin(MonoBehaviour m)
    {
        m.started = true;
        if (Send(m, "Start") is IEnumerator e) m.StartCoroutine(e);
    }

    static void LoadPending()
    {
        string name = pendingScene;
        var ops = pendingOps.ToArray();
        pendingScene = null; pendingOps.Clear();
        foreach (var g in objects.ToArray()) if (!g.destroyed && (object)g.tr.par == null && !g.kept) DestroyNow(g);
        scene = name;
        Time.lvl = 0;
        SceneManager.Raise(new Scene(name));
        foreach (var op in ops) op.done = true;
    }

    // Scene objects active in the hierarchy (and their live components) of type T.
    internal static IEnumerable<T> Live<T>()
    {
        foreach (var g in objects.ToArray())
        {
            if (!g.activeInHierarchy) continue;
            if (g is T t) yield return t;
            foreach (var c in g.comps.ToArray()) if (!c.destroyed && c is T tc) yield return tc;
        }
    }

    // ---- messages ----
    static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();

    static MethodInfo Method(Component c, string name, int argc)
    {
        if (!(c is MonoBehaviour)) return null;
        var key = (c.GetType(), name, argc);
        if (methods.TryGetValue(key, out var found)) return found;
        for (var t = key.Item1; t != null && found == null; t = t.BaseType)
            found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                .Where(m => m.Name == name && !m.IsGenericMethodDefinition && m.GetParameters().Length <= argc)
                .OrderByDescending(m => m.GetParameters().Length).FirstOrDefault();
        return methods[key] = found;
    }

    internal static bool Has(Component c, string name, int argc) => Method(c, name, argc) != null;

    // Calls a message by name on a script; an exception is logged, as Unity does.
    internal static object Send(Component c, string name, params object[] args)
    {
        var m = Method(c, name, args.Length);
        if (m == null) return null;
        var a = new object[m.GetParameters().Length];
        Array.Copy(args, a, a.Length);
        try { return m.Invoke(c, BindingFlags.DoNotWrapExceptions, null, a, null); }
        catch (Exception e) { Debug.LogError(e); return null; }
    }

    internal static void Awaken(Component c)
    {
        c.awoken = true;
        // OnValidate runs before every Awake here; Unity calls it only in the editor.
        Send(c, "OnValidate");
        Send(c, "Awake");
        if (c is Behaviour b && b.en && !c.destroyed && c.go.activeInHierarchy) Send(c, "OnEnable");
    }

    // The object's activeInHierarchy became `on`: Awake/OnEnable or OnDisable down the tree.
    internal static void Propagate(GameObject g, bool on)
    {
        foreach (var c in g.comps.ToArray())
        {
            if (c.destroyed) continue;
            if (on) { if (!c.awoken) Awaken(c); else if (c is Behaviour b && b.en) Send(c, "OnEnable"); }
            else if (c is MonoBehaviour m) { if (m.awoken && m.en) Send(m, "OnDisable"); StopAll(m); }
            if (on && !g.activeInHierarchy) return;
        }
        foreach (var t in g.tr.children.ToArray()) if (t.go.self && !t.go.destroyed) Propagate(t.go, on);
    }

    // ---- destruction ----
    internal static void DestroyNow(Object o)
    {
        if (Object.Dead(o)) return;
        if (o is GameObject g)
        {
            if (g.activeInHierarchy) Propagate(g, false);
            Kill(g);
        }
        else if (o is Transform) Debug.LogError("Destroy: a Transform goes only with its object (" + o.name + ")");
        else if (o is Component c)
        {
            if (c is MonoBehaviour m) { if (m.isActiveAndEnabled && m.awoken) Send(m, "OnDisable"); StopAll(m); }
            if (c.awoken) Send(c, "OnDestroy");
            c.destroyed = true;
            c.go.comps.Remove(c);
        }
        else o.destroyed = true;
    }

    static void Kill(GameObject g)
    {
        if (g.destroyed) return;
        foreach (var c in g.comps.ToArray())
        {
            if (c is MonoBehaviour m) StopAll(m);
            if (c.awoken && !c.destroyed) Send(c, "OnDestroy");
            c.destroyed = true;
        }
        foreach (var t in g.tr.children.ToArray()) Kill(t.go);
        g.destroyed = true;
        g.tr.par?.children.Remove(g.tr);
        objects.Remove(g);
    }

    // ---- coroutines ----
    internal static void Step(Coroutine c)
    {
        while (!c.done)
        {
            var e = c.stack.Peek();
            bool more;
            try { more = e.MoveNext(); }
            catch (Exception ex) { Debug.LogError(ex); Finish(c); return; }
            if (c.done) return;
            if (!more)
            {
                c.stack.Pop();
                if (c.stack.Count == 0) Finish(c);
                continue;
            }
            var y = e.Current;
            if (y is IEnumerator inner && !(y is CustomYieldInstruction)) { c.stack.Push(inner); continue; }
            c.wait = y; c.frame = Time.frameCount;
            return;
        }
    }

    static bool Ready(Coroutine c, bool endOfFrame)
    {
        if (c.wait is WaitForEndOfFrame) return endOfFrame;
        if (endOfFrame || Time.frameCount <= c.frame) return false;
        switch (c.wait)
        {
            case AsyncOperation op: return op.isDone;
            case CustomYieldInstruction cy: return !cy.keepWaiting;
            case Coroutine other: return other.done;
            default: return true;
        }
    }

    static void Resume(bool endOfFrame)
    {
        foreach (var c in routines.ToArray())
            if (!c.done && Ready(c, endOfFrame)) Step(c);
    }

    internal static void Finish(Coroutine c) { c.done = true; routines.Remove(c); }
    internal static void StopAll(MonoBehaviour m) { foreach (var c in routines.ToArray()) if (ReferenceEquals(c.owner, m)) Finish(c); }

    // ---- serializer rule: null strings, arrays, lists and [Serializable] classes start empty ----
    internal static void Fill(object o, int depth)
    {
        for (var t = o.GetType(); t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(object); t = t.BaseType)
            foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
            {
                if (f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute), false) || !(f.IsPublic || f.IsDefined(typeof(SerializeField), false))) continue;
                var ft = f.FieldType;
                object v = f.GetValue(o);
                if (v == null)
                {
                    if (ft == typeof(string)) v = "";
                    else if (ft.IsArray && ft.GetArrayRank() == 1) v = Array.CreateInstance(ft.GetElementType(), 0);
                    else if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>)) v = Activator.CreateInstance(ft);
                    else if (Plain(ft)) v = Activator.CreateInstance(ft, true);
                    else continue;
                    f.SetValue(o, v);
                }
                if (depth < 7 && Plain(ft)) Fill(v, depth + 1);
            }
    }

    static bool Plain(Type t) => t.IsClass && !t.IsAbstract && !t.IsGenericType && t.IsDefined(typeof(SerializableAttribute), false)
        && !typeof(Object).IsAssignableFrom(t) && !typeof(Delegate).IsAssignableFrom(t) && !(t.Namespace ?? "").StartsWith("System")
        && t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null;

    // ---- settings from environment variables ----
    internal static string Setting(string name, string fallback)
    {
        var v = Environment.GetEnvironmentVariable(name);
        return string.IsNullOrEmpty(v) ? fallback : v;
    }
    internal static bool Flag(string name) => !string.Equals(Setting(name, "true"), "false", StringComparison.OrdinalIgnoreCase);
    internal static int Number(string name, int fallback) => int.TryParse(Setting(name, ""), out int n) ? n : fallback;
}
