// Stand-in for Unity's UnityEngine.Object: names, fake null, Destroy, Instantiate, DontDestroyOnLoad.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

public class Object
{
    string objName;
    internal bool destroyed;

    public virtual string name { get => objName; set => objName = value; }
    public override string ToString() => name + " (" + GetType().FullName + ")";

    internal static bool Dead(Object o) => (object)o == null || o.destroyed;
    public static bool operator ==(Object x, Object y) => Dead(x) || Dead(y) ? Dead(x) && Dead(y) : ReferenceEquals(x, y);
    public static bool operator !=(Object x, Object y) => !(x == y);
    public static implicit operator bool(Object exists) => !Dead(exists);

    // Delayed: takes effect at the end of the frame in which t seconds (scaled) have passed.
    public static void Destroy(Object obj) => Destroy(obj, 0f);
    public static void Destroy(Object obj, float t) { if (!Dead(obj)) Host.destroys.Add((obj, Time.t + Math.Max(0f, t))); }
    public static void DestroyImmediate(Object obj) => Host.DestroyNow(obj);

    public static void DontDestroyOnLoad(Object target)
    {
        var g = target as GameObject ?? (target as Component)?.gameObject;
        if (!Dead(g)) g.transform.root.gameObject.kept = true;
    }

    internal Object Copy() => (Object)MemberwiseClone();

    public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) => Clone(original, position, rotation);

    static Object Clone(Object original, Vector3? pos, Quaternion? rot)
    {
        if (Dead(original)) throw new ArgumentException("The Object you want to instantiate is null.");
        var src = original as GameObject ?? (original as Component)?.gameObject;
        if ((object)src == null) { var o = original.Copy(); o.name = original.name + "(Clone)"; return o; }
        var map = new Dictionary<Object, Object>();
        var g = src.CloneTree(null, map);
        g.name = src.name + "(Clone)";
        g.transform.position = pos ?? src.transform.position;
        g.transform.rotation = rot ?? src.transform.rotation;
        foreach (var c in map.Values.OfType<Component>().ToArray()) if (!(c is Transform)) Remap(c, map);
        if (g.activeInHierarchy) Host.Propagate(g, true);
        return original is Component oc ? map[oc] : g;
    }

    // References into the copied hierarchy point at the copies; arrays and lists are copied.
    static void Remap(Component c, Dictionary<Object, Object> map)
    {
        for (var t = c.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
            foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
            {
                if (f.IsInitOnly) continue;
                object v = f.GetValue(c);
                if (v is Object o) { if (map.TryGetValue(o, out var n)) f.SetValue(c, n); }
                else if (v is Array a)
                {
                    var b = (Array)a.Clone();
                    for (int i = 0; i < b.Length; i++) if (b.GetValue(i) is Object e && map.TryGetValue(e, out var n)) b.SetValue(n, i);
                    f.SetValue(c, b);
                }
                else if (v is IList l && v.GetType().IsGenericType && v.GetType().GetGenericTypeDefinition() == typeof(List<>))
                {
                    var m = (IList)Activator.CreateInstance(v.GetType());
                    foreach (var e in l) m.Add(e is Object eo && map.TryGetValue(eo, out var n) ? n : e);
                    f.SetValue(c, m);
                }
            }
    }
}
