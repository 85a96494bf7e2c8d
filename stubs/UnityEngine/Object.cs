// Stand-in for Unity's UnityEngine.Object: names, fake null, Destroy, Instantiate, DontDestroyOnLoad.
using System;

namespace UnityEngine;

public class Object
{
    string objName;
    internal bool destroyed;

    public virtual string name { get => objName; set => objName = value; }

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

    // The game instantiates only the blank prefabs that Resources.Load gives (an object holding just
    // its Transform): the copy is a new scene object named after it, at the given position and rotation.
    public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
    {
        if (Dead(original)) throw new ArgumentException("Instantiate: there is no object to copy");
        var g = new GameObject(original.name + "(Clone)");
        g.transform.position = position;
        g.transform.rotation = rotation;
        return g;
    }
}
