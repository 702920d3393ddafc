// Stand-in for UnityEngine.Debug (Unity engine API): log lines go to standard output; errors and
// exceptions are also counted so that a driver can see them.
using System;

namespace UnityEngine
{
    public static class Debug
    {
        public static void Log(object message) => Engine.Write("Log", message);
        public static void Log(object message, Object context) => Log(message);
        public static void LogWarning(object message) => Engine.Write("Warning", message);
        public static void LogWarning(object message, Object context) => LogWarning(message);
        public static void LogError(object message) { Engine.s_Errors.Add(message?.ToString()); Engine.Write("Error", message); }
        public static void LogError(object message, Object context) => LogError(message);
        public static void LogException(Exception e) { Engine.s_Errors.Add(e.ToString()); Engine.Write("Exception", e); }
    }
}
