// Stand-in for the Unity engine (UnityEngine: AudioSource, AudioClip): plays no sound. Every clip is a
// blank placeholder, 1 s of silence; a non-looping source stops playing once its clip's length has
// passed in game time since Play(), a looping one plays until Stop().
namespace UnityEngine
{
    public class AudioClip : Object
    {
        public float length { get { return 1f; } }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public bool loop;
        private bool played;
        private float playedAt;
        public bool isPlaying { get { return played && (loop || clip != null && Time.time - playedAt < clip.length); } }
        public void Play() { played = true; playedAt = Time.time; }
        public void Stop() { played = false; }
    }
}
