// Stand-in for the uTools tweening library (uTools.uTweener): plain, counts its duration on the engine stand-in's frames (unscaled time), then invokes onFinished.
using UnityEngine;
using UnityEngine.Events;

namespace uTools
{
    public class uTweener : MonoBehaviour
    {
        public float duration = 1f;
        public UnityEvent onFinished = new UnityEvent();
        float elapsed;

        void OnEnable() { elapsed = 0f; }

        void Update()
        {
            elapsed += Time.unscaledDeltaTime;
            if (elapsed < duration) return;
            enabled = false;
            onFinished.Invoke();
        }
    }
}
