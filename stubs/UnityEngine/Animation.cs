// Stand-in for Unity's Animator and legacy Animation components: they hold what was asked of them; nothing moves.
namespace UnityEngine
{
    public class Animator : Behaviour
    {
        public Vector3 bodyPosition { get; set; }
        public Quaternion bodyRotation { get; set; } = Quaternion.identity;

        public void Play(string stateName) { }
    }

    public class Animation : Behaviour
    {
        string clip;

        public bool Play(string animation) { clip = animation; return true; }
        public bool IsPlaying(string name) => clip != null && clip == name;
    }
}
