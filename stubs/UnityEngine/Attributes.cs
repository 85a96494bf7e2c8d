// Stand-in for Unity's attributes that the object model reads: SerializeField, RequireComponent, HideInInspector, ExecuteInEditMode, PropertyAttribute; and the UnityEngine.Serialization namespace.
using System;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public class HideInInspector : Attribute { }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ExecuteInEditMode : Attribute { }

    // AddComponent adds the required types first when they are missing.
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
    public sealed class RequireComponent : Attribute
    {
        internal readonly Type Required;
        public RequireComponent(Type requiredComponent) { Required = requiredComponent; }
    }

    [AttributeUsage(AttributeTargets.Field, Inherited = true, AllowMultiple = false)]
    public class PropertyAttribute : Attribute { }
}

// The game imports this namespace and uses nothing in it; this empty type of our own makes it exist.
namespace UnityEngine.Serialization
{
    static class NamespacePlaceholder { }
}
