// Stand-in for the Unity engine (UnityEngine: Animator, AnimationClip, RuntimeAnimatorController, ParticleSystem): state kept, nothing animated.
namespace UnityEngine
{
    public class AnimationClip : Object { }
    public class RuntimeAnimatorController : Object { }

    public class Animator : Behaviour
    {
        public float speed = 1f;
        public float playbackTime;
        // Stand-in only: the state named by the last Play call.
        public string playedState;

        public void Play(string stateName, int layer = -1, float normalizedTime = float.NegativeInfinity) { playedState = stateName; }
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }
        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
    }
}
