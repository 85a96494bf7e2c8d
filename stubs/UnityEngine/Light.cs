// Stand-in for Unity's Light and LensFlare components: values only, nothing is lit.
namespace UnityEngine
{
    public class Light : Behaviour
    {
        public float intensity { get; set; } = 1f;
    }

    public class LensFlare : Behaviour
    {
        public float brightness { get; set; } = 1f;
    }
}
