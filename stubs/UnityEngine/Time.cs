// Stand-in for the Unity engine (UnityEngine.Time): driven by the host's frames (EngineHost.Step), not by the clock.
namespace UnityEngine
{
    public static class Time
    {
        internal static double timeD, realD;

        public static float deltaTime { get; private set; }
        public static float unscaledDeltaTime { get; private set; }
        public static float time { get { return (float)timeD; } }
        public static float realtimeSinceStartup { get { return (float)realD; } }
        public static int frameCount { get; private set; }
        public static float timeScale { get; set; } = 1f;

        internal static void Advance(float dt)
        {
            frameCount++;
            unscaledDeltaTime = dt;
            // Not capped here, unlike Unity, which limits deltaTime to Time.maximumDeltaTime.
            deltaTime = dt * timeScale;
            timeD += deltaTime;
            realD += dt;
        }

        internal static void Reset()
        {
            timeD = realD = 0;
            deltaTime = unscaledDeltaTime = 0f;
            frameCount = 0;
            timeScale = 1f;
        }
    }
}
