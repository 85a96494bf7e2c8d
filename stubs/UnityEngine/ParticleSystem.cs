// Stand-in for Unity's ParticleSystem: counts particles and keeps its play and emission state; nothing is drawn.
namespace UnityEngine
{
    public class ParticleSystem : Component
    {
        bool emitting = true;

        public bool isPlaying { get; private set; }
        public int particleCount { get; private set; }
        public EmissionModule emission => new EmissionModule(this);

        public void Emit(int count) => particleCount += count;
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;

        // As in Unity, a copy of the module still writes through to its particle system.
        public struct EmissionModule
        {
            readonly ParticleSystem system;
            internal EmissionModule(ParticleSystem system) { this.system = system; }
            public bool enabled { get => system.emitting; set => system.emitting = value; }
        }
    }
}
