// Stand-in for Unity's Renderer (MeshRenderer), Material and Shader: materials hold their
// properties; nothing is drawn.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Shader : Object
    {
        public static Shader Find(string name) => new Shader { name = name };
    }

    public class Material : Object
    {
        readonly Dictionary<string, float> floats = new Dictionary<string, float>();

        public Shader shader { get; set; }

        public Material(Shader shader) { this.shader = shader; name = ""; }
        public Material(Material source)
        {
            shader = source.shader;
            name = source.name;
            floats = new Dictionary<string, float>(source.floats);
        }

        public void SetFloat(string name, float value) => floats[name] = value;
        public float GetFloat(string name) => floats.TryGetValue(name, out var v) ? v : 0f;
        public bool HasProperty(string name) => floats.ContainsKey(name);
    }

    public class Renderer : Component
    {
        Material shared;
        bool own;   // true once this renderer's own copy of the material exists

        public Material sharedMaterial { get => shared; set { shared = value; own = false; } }

        // As in Unity, reading material gives this renderer its own copy of the shared material.
        public Material material
        {
            get
            {
                if (!own) { shared = shared != null ? new Material(shared) : new Material(Shader.Find("")); own = true; }
                return shared;
            }
            set { shared = value; own = true; }
        }
    }

    public class MeshRenderer : Renderer { }
}
