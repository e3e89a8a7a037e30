// Stand-in for the Unity engine (UnityEngine.Camera): renders nothing; screen and world points are the same.
using System.Linq;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public RenderTexture targetTexture;

        public static Camera main
        {
            get
            {
                return Object.FindObjectsOfType(typeof(Camera)).Cast<Camera>()
                    .FirstOrDefault(c => c.enabled && c.gameObject.name == "Main Camera");
            }
        }

        public Vector3 ScreenToWorldPoint(Vector3 position) { return position; }
        public void Render() { }
    }
}
