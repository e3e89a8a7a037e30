// Stand-in for the Unity engine (UnityEngine.Application, Screen and their enums): plain, on Android; the last opened URL is the host's (EngineHost).
using System;
using System.IO;

namespace UnityEngine
{
    public enum RuntimePlatform { Android, IPhonePlayer }
    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }
    public enum ScreenOrientation { Unknown, Portrait, PortraitUpsideDown, LandscapeLeft, LandscapeRight, AutoRotation }
    public enum LogType { Error, Assert, Warning, Log, Exception }

    public static class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);
        public static event LogCallback logMessageReceived;
        internal static void Report(string condition, Func<string> stackTrace, LogType type) { LogCallback cb = logMessageReceived; if (cb != null) cb(condition, stackTrace(), type); }

        public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
        public static int targetFrameRate { get; set; } = -1;
        public static NetworkReachability internetReachability { get { return NetworkReachability.ReachableViaLocalAreaNetwork; } }

        public static string persistentDataPath
        {
            get
            {
                string p = Environment.GetEnvironmentVariable("UNITY_DATA_PATH");
                p = Path.GetFullPath(string.IsNullOrEmpty(p) ? "SaveData" : p);
                Directory.CreateDirectory(p);
                return p;
            }
        }
        /// <summary>
        /// This is the same folder as persistentDataPath, whereas Unity gives a separate cache
        /// folder.
        /// </summary>
        public static string temporaryCachePath { get { return persistentDataPath; } }

        public static void OpenURL(string url) { Debug.Log("Application.OpenURL: " + url); EngineHost.LastOpenedUrl = url; }
        /// <summary>
        /// This only logs, whereas Unity quits the player outside the editor.
        /// </summary>
        public static void Quit() { Debug.Log("Application.Quit"); }
        public static void LoadLevel(int index) { EngineHost.LoadScene(index); }
        public static void CaptureScreenshot(string filename)
        {
            string path = Path.IsPathRooted(filename) ? filename : Path.Combine(persistentDataPath, filename);
            File.WriteAllBytes(path, new Texture2D(Screen.width, Screen.height).EncodeToPNG());
        }
    }

    public static class Screen
    {
        /// <summary>
        /// The size stays fixed even when orientation is set, whereas Unity reports the device
        /// screen, turning with it.
        /// </summary>
        public static int width { get { return 640; } }
        public static int height { get { return 1136; } }
        public static ScreenOrientation orientation { get; set; } = ScreenOrientation.Portrait;
    }
}
