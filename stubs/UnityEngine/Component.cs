// Stand-in for Unity's UnityEngine.Component, Behaviour and MonoBehaviour: a component's object, enabling, coroutines.
using System.Collections;

namespace UnityEngine;

public class Component : Object
{
    internal GameObject go;
    internal bool awoken, started;

    public GameObject gameObject => go;
    public Transform transform => go?.tr;
    public override string name { get => go?.name; set { if ((object)go != null) go.name = value; } }
    public string tag { get => go.tag; set => go.tag = value; }
    /// <summary>
    /// Any tag compares here; Unity logs an error for a tag not defined in the project.
    /// </summary>
    public bool CompareTag(string tag) => go.tag == tag;
    public T GetComponent<T>() => go.GetComponent<T>();
    public T[] GetComponents<T>() => go.GetComponents<T>();
    public void SendMessage(string methodName, object value = null) => go.SendMessage(methodName, value);
}

public class Behaviour : Component
{
    internal bool en = true;

    public bool enabled
    {
        get => en;
        set
        {
            if (en == value) return;
            en = value;
            if (!awoken || destroyed || !go.activeInHierarchy) return;
            // Disabling also stops the script's coroutines here; Unity leaves them running until
            // the object is deactivated or destroyed.
            if (value) Host.Send(this, "OnEnable");
            else { Host.Send(this, "OnDisable"); if (this is MonoBehaviour m) Host.StopAll(m); }
        }
    }

    public bool isActiveAndEnabled => en && !destroyed && (object)go != null && go.activeInHierarchy;
}

public class MonoBehaviour : Behaviour
{
    public Coroutine StartCoroutine(IEnumerator routine)
    {
        if (routine == null) return null;
        if (destroyed || !go.activeInHierarchy)
        {
            Debug.LogError("StartCoroutine: " + name + " is inactive");
            return null;
        }
        var c = new Coroutine { owner = this, root = routine };
        c.stack.Push(routine);
        Host.routines.Add(c);
        Host.Step(c);
        return c;
    }

    public void StopAllCoroutines() => Host.StopAll(this);
}
