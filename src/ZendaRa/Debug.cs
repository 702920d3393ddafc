/*
 * Each of the three static methods passes its message straight to UnityEngine.Debug; inside
 * ZendaRa this class takes precedence over the UnityEngine type of the same name.
 */
namespace ZendaRa
{
    /// <summary>
    /// 日志封装，转发到 Unity 的日志
    /// </summary>
    public class Debug
    {
        public static void Log(object message)
        {
            UnityEngine.Debug.Log(message);
        }

        public static void LogWarning(object message)
        {
            UnityEngine.Debug.LogWarning(message);
        }

        public static void LogError(object message)
        {
            UnityEngine.Debug.LogError(message);
        }
    }
}
