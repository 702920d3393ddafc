// Stand-in for UnityEngine.Application (Unity engine API): paths set by the Engine at start; Quit
// is recorded for the driver.
namespace UnityEngine
{
    public enum RuntimePlatform { WindowsEditor, Android, IPhonePlayer, LinuxPlayer }

    public static class Application
    {
        internal static string s_PersistentDataPath = "save";
        internal static string s_DataPath = ".";

        public static string persistentDataPath => s_PersistentDataPath;
        public static string dataPath => s_DataPath;
        public static RuntimePlatform platform => RuntimePlatform.Android;
        public static bool isEditor => false;
        public static bool isPlaying => true;
        public static bool isQuitting { get; internal set; }

        public static void Quit()
        {
            isQuitting = true;
            Engine.Write("Application", "Quit");
        }
    }
}
