// Stand-in for UnityEngine.SceneManagement.SceneManager (Unity engine API): LoadScene runs the
// scene builder registered with Engine.AddScene; during a frame the load happens at its end.
using System;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single, Additive }

    public static class SceneManager
    {
        public static event Action<Scene, LoadSceneMode> sceneLoaded;

        public static Scene GetActiveScene() => new Scene(Engine.s_ActiveScene);
        public static void LoadScene(string sceneName) => Engine.RequestScene(sceneName);
        public static void LoadScene(string sceneName, LoadSceneMode mode) => Engine.RequestScene(sceneName);

        internal static void RaiseLoaded(string name) => sceneLoaded?.Invoke(new Scene(name), LoadSceneMode.Single);
        internal static void Reset() => sceneLoaded = null;
    }
}
