// Stand-in for the Full Inspector plug-in: the game only imports its namespace; this attribute
// (a header shown above a field in the inspector) gives the namespace a real type.
using System;

namespace FullInspector
{
    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
    public sealed class InspectorHeaderAttribute : Attribute
    {
        public InspectorHeaderAttribute(string header) { }
    }
}
