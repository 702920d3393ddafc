using UnityEngine;

namespace Host
{
    /// <summary>
    /// Stands in for the game's scene files, which are not part of the script folder: each builder
    /// creates the scene's root objects and attaches the game's own components, as loading the
    /// scene in Unity would.
    /// </summary>
    public static class Scenes
    {
        public static void Register()
        {
            Engine.AddScene("LoadingScene", LoadingScene);
        }

        static void LoadingScene()
        {
            new GameObject("LoadingSceneManager").AddComponent<LoadingSceneManager>();
        }
    }
}
