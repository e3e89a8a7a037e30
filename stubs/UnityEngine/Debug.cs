// Stand-in for the Unity engine (UnityEngine.Debug, UnityException): logs to the console and to Application.logMessageReceived.
using System;

namespace UnityEngine
{
    public static class Debug
    {
        /// <summary>
        /// This is always true here, whereas Unity gives false in a release player build.
        /// </summary>
        public static bool isDebugBuild { get { return true; } }

        static void Write(LogType type, object message)
        {
            string text = message == null ? "Null" : message.ToString();
            if (type == LogType.Log) Console.WriteLine(text); else Console.Error.WriteLine(type + ": " + text);
            Application.Report(text, () => Environment.StackTrace, type);
        }

        public static void Log(object message) { Write(LogType.Log, message); }
        public static void LogError(object message) { Write(LogType.Error, message); }
        public static void LogException(Exception exception)
        {
            string text = exception.GetType().Name + ": " + exception.Message;
            Console.Error.WriteLine("Exception: " + exception);
            Application.Report(text, () => exception.StackTrace ?? "", LogType.Exception);
        }
    }

    public class UnityException : Exception
    {
        public UnityException() { }
        public UnityException(string message) : base(message) { }
    }
}
