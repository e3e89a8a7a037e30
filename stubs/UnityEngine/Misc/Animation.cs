// Stand-in for the Unity engine (UnityEngine: Animator, AnimationClip, RuntimeAnimatorController, ParticleSystem): state kept, nothing animated.
namespace UnityEngine
{
    public class AnimationClip : Object { }
    public class RuntimeAnimatorController : Object { }

    public class Animator : Behaviour
    {
        public float speed = 1f;
        public float playbackTime;

        public void Play(string stateName) { }
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }
        public void Play() { isPlaying = true; }
    }
}
