// Stand-in for Unity's UnityEngine.Transform and RectTransform: the hierarchy and local/world position, rotation and scale.
using System.Collections.Generic;

namespace UnityEngine;

public class Transform : Component
{
    internal Vector3 lp, ls = Vector3.one;
    internal Quaternion lr = Quaternion.identity;
    internal Transform par;
    internal List<Transform> children = new List<Transform>();

    internal Transform() { }

    public Vector3 localPosition { get => lp; set => lp = value; }
    public Quaternion localRotation { get => lr; set => lr = value; }
    public Vector3 localScale { get => ls; set => ls = value; }

    public Vector3 position
    {
        get => (object)par == null ? lp : par.TransformPoint(lp);
        set => lp = (object)par == null ? value : par.InverseTransformPoint(value);
    }
    public Quaternion rotation
    {
        get => (object)par == null ? lr : par.rotation * lr;
        set => lr = (object)par == null ? value : Quaternion.Inverse(par.rotation) * value;
    }
    /// <summary>
    /// This stub multiplies scales axis by axis and ignores rotations, while Unity derives
    /// lossyScale from the full rotation and scale matrix, so a rotated child under a non-uniformly
    /// scaled parent can give other values.
    /// </summary>
    public Vector3 lossyScale => (object)par == null ? ls : Vector3.Scale(par.lossyScale, ls);
    public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
    public Vector3 forward { get => rotation * Vector3.forward; set => rotation = Quaternion.LookRotation(value); }
    public Vector3 up => rotation * Vector3.up;

    public Vector3 TransformPoint(Vector3 p)
    {
        var r = lp + lr * Vector3.Scale(ls, p);
        return (object)par == null ? r : par.TransformPoint(r);
    }
    public Vector3 InverseTransformPoint(Vector3 p)
    {
        if ((object)par != null) p = par.InverseTransformPoint(p);
        p = Quaternion.Inverse(lr) * (p - lp);
        return new Vector3(Div(p.x, ls.x), Div(p.y, ls.y), Div(p.z, ls.z));
    }
    static float Div(float a, float b) => b == 0f ? 0f : a / b;

    public void LookAt(Transform target) => LookAt(target.position, Vector3.up);
    public void LookAt(Vector3 worldPosition, Vector3 worldUp)
    {
        var d = worldPosition - position;
        if (d.sqrMagnitude > 1e-12f) rotation = Quaternion.LookRotation(d, worldUp);
    }

    public Transform parent { get => par; set => SetParent(value, true); }
    public Transform root => (object)par == null ? this : par.root;
    public void SetParent(Transform p) => SetParent(p, true);
    public void SetParent(Transform p, bool worldPositionStays)
    {
        if (Dead(p)) p = null;
        if (ReferenceEquals(p, par)) return;
        bool was = go.activeInHierarchy;
        Vector3 wp = position, sc = lossyScale;
        Quaternion wr = rotation;
        par?.children.Remove(this);
        par = p;
        p?.children.Add(this);
        if (worldPositionStays)
        {
            var ps = (object)p == null ? Vector3.one : p.lossyScale;
            position = wp; rotation = wr; ls = new Vector3(Div(sc.x, ps.x), Div(sc.y, ps.y), Div(sc.z, ps.z));
        }
        if (was != go.activeInHierarchy) Host.Propagate(go, !was);
    }

    // Root objects keep no sibling order here.
    public void SetSiblingIndex(int index)
    {
        if ((object)par == null) return;
        par.children.Remove(this);
        par.children.Insert(Mathf.Clamp(index, 0, par.children.Count), this);
    }
    public void SetAsFirstSibling() => SetSiblingIndex(0);
    public void SetAsLastSibling() => SetSiblingIndex(int.MaxValue);
}

// anchoredPosition is the x, y of localPosition (the anchors are taken at the parent's pivot).
public sealed class RectTransform : Transform
{
    public Vector2 anchorMin { get; set; } = new Vector2(0.5f, 0.5f);
    public Vector2 anchorMax { get; set; } = new Vector2(0.5f, 0.5f);
    public Vector2 pivot { get; set; } = new Vector2(0.5f, 0.5f);
    public Vector2 sizeDelta { get; set; } = new Vector2(100f, 100f);
    public Vector2 anchoredPosition { get => new Vector2(lp.x, lp.y); set => lp = new Vector3(value.x, value.y, lp.z); }
    public Vector3 anchoredPosition3D { get => lp; set => lp = value; }
    public Rect rect => new Rect(-pivot.x * sizeDelta.x, -pivot.y * sizeDelta.y, sizeDelta.x, sizeDelta.y);
}
