// Stand-in for UnityEngine.Debug (Unity engine API): log lines go to standard output; errors and
// exceptions are also counted so that a driver can see them.
using System;

namespace UnityEngine
{
    public static class Debug
    {
        public static void Log(object message) => Engine.Write("Log", message);
        public static void Log(object message, Object context) => Log(message);
        public static void LogFormat(string format, params object[] args) => Log(string.Format(format, args));
        public static void LogWarning(object message) => Engine.Write("Warning", message);
        public static void LogWarning(object message, Object context) => LogWarning(message);
        public static void LogError(object message) { Engine.s_Errors.Add(message?.ToString()); Engine.Write("Error", message); }
        public static void LogError(object message, Object context) => LogError(message);
        public static void LogErrorFormat(string format, params object[] args) => LogError(string.Format(format, args));
        public static void LogException(Exception e) { Engine.s_Errors.Add(e.ToString()); Engine.Write("Exception", e); }
        public static void DrawLine(Vector3 start, Vector3 end) { }
        public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration = 0) { }
        public static void DrawRay(Vector3 start, Vector3 dir) { }
        public static void DrawRay(Vector3 start, Vector3 dir, Color color, float duration = 0) { }
    }
}
