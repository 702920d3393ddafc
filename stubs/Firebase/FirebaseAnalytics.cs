// Stand-in for Firebase.Analytics.FirebaseAnalytics (Firebase SDK): analytics events are only
// written to the log.
namespace Firebase.Analytics
{
    public static class FirebaseAnalytics
    {
        public static void LogEvent(string name, string parameterName, string parameterValue) => UnityEngine.Debug.Log($"[Analytics] {name} {parameterName}={parameterValue}");
    }
}
