// Stand-in for Unity's audio: AudioSource, AudioClip and AudioListener. Nothing is heard; playing is only a state.
namespace UnityEngine
{
    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        bool playing;

        public float volume { get; set; } = 1f;
        public bool isPlaying => playing;

        public void Play() => playing = true;
        public void Stop() => playing = false;
        public void PlayOneShot(AudioClip clip) => Debug.Log("AudioSource.PlayOneShot: " + (clip != null ? clip.name : "null"));
    }

    public class AudioListener : Behaviour
    {
        public static bool pause { get; set; }
        public static float volume { get; set; } = 1f;

        static AudioListener() { Host.OnReset += () => { pause = false; volume = 1f; }; }
    }
}
