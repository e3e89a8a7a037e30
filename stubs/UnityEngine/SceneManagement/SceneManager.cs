// Stand-in for the Unity engine (UnityEngine.SceneManagement.SceneManager): loads a scene through the host's loader (EngineHost.LoadScene).
namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(int sceneBuildIndex) { EngineHost.LoadScene(sceneBuildIndex); }
    }
}
