// Stand-in for Unity's UnityEngine.GameObject: components, the active hierarchy, AddComponent, Find, SendMessage.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine;

public sealed class GameObject : Object
{
    internal readonly List<Component> comps = new List<Component>();
    internal Transform tr;
    internal bool self = true, isAsset, kept;

    public string tag { get; set; } = "Untagged";

    public GameObject(string name) : this(name, new Transform(), false) { }
    public GameObject(string name, params Type[] components)
        : this(name, Array.IndexOf(components ?? Type.EmptyTypes, typeof(RectTransform)) >= 0 ? new RectTransform() : new Transform(), false)
    {
        foreach (var t in components ?? Type.EmptyTypes) AddComponent(t);
    }

    // An asset (a loaded prefab) is not in the scene: no messages, not destroyed by scene loads.
    internal GameObject(string name, Transform t, bool asset)
    {
        this.name = name; tr = t; t.go = this; comps.Add(t); isAsset = asset;
        if (!asset) Host.objects.Add(this);
    }

    public Transform transform => tr;
    public GameObject gameObject => this;
    public bool activeSelf => self;
    public bool activeInHierarchy => !destroyed && self && ((object)tr.par == null ? !isAsset : tr.par.go.activeInHierarchy);

    public void SetActive(bool value)
    {
        // On a destroyed object this does nothing here; Unity throws a MissingReferenceException.
        if (self == value || destroyed) return;
        bool was = activeInHierarchy;
        self = value;
        if (was != activeInHierarchy) Host.Propagate(this, value);
    }

    public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

    public Component AddComponent(Type type)
    {
        // A destroyed object gives null here; Unity throws a MissingReferenceException.
        if (destroyed) return null;
        if (typeof(Transform).IsAssignableFrom(type)) return type == typeof(RectTransform) && !(tr is RectTransform) ? ToRect() : tr;
        foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
            if (r.Required != null && !r.Required.IsAbstract && !r.Required.IsInterface && (object)GetComponent(r.Required) == null) AddComponent(r.Required);
        var c = (Component)Activator.CreateInstance(type, true);
        c.go = this;
        comps.Add(c);
        Host.Fill(c, 0);
        if (activeInHierarchy) Host.Awaken(c);
        return c;
    }

    // Adding a RectTransform replaces the plain Transform, as in Unity.
    RectTransform ToRect()
    {
        var old = tr;
        var r = new RectTransform { lp = old.lp, lr = old.lr, ls = old.ls, par = old.par, children = old.children, go = this };
        if ((object)old.par != null) old.par.children[old.par.children.IndexOf(old)] = r;
        foreach (var c in r.children) c.par = r;
        old.destroyed = true;
        comps[0] = r; tr = r;
        return r;
    }

    IEnumerable<Component> Alive => comps.Where(c => !c.destroyed);
    public T GetComponent<T>() => Alive.OfType<T>().FirstOrDefault();
    public Component GetComponent(Type type) => Alive.FirstOrDefault(type.IsInstanceOfType);
    public T[] GetComponents<T>() => Alive.OfType<T>().ToArray();

    // Calls the method on every script of the object; inactive objects get no messages.
    public void SendMessage(string methodName, object value = null)
    {
        bool got = false;
        if (activeInHierarchy)
            foreach (var c in comps.ToArray())
                if (!c.destroyed && Host.Has(c, methodName, value == null ? 0 : 1)) { got = true; Host.Send(c, methodName, value); }
        if (!got) Debug.LogError("SendMessage: nothing on " + name + " takes " + methodName);
    }

    /// <summary>
    /// Only the whole name is compared here; Unity's Find also takes a path such as "Parent/Child"
    /// and walks the hierarchy.
    /// </summary>
    public static GameObject Find(string name) => Host.objects.FirstOrDefault(g => g.activeInHierarchy && g.name == name);
}
