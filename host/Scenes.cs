using UnityEngine;

namespace Host
{
    /// <summary>
    /// Stands in for the game's scene files, which are not part of the script folder: each builder
    /// creates the scene's root objects and attaches the game's own components, as loading the
    /// scene in Unity would. Whole hierarchies come from prefabs under src/Resources/Prefab/Scene.
    /// </summary>
    public static class Scenes
    {
        public static void Register()
        {
            Engine.AddScene("LoadingScene", LoadingScene);
            Engine.AddScene("FightScene_Test", FightScene);
        }

        /// <summary>
        /// Puts a prefab into the scene under its own name, as a scene object.
        /// </summary>
        static GameObject Place(string path)
        {
            GameObject prefab = Resources.Load<GameObject>(path);
            GameObject go = Object.Instantiate(prefab);
            go.name = prefab.name;
            return go;
        }

        static void LoadingScene()
        {
            new GameObject("LoadingSceneManager").AddComponent<LoadingSceneManager>();
        }

        static void FightScene()
        {
            Place("Prefab/Scene/FightCamera");
            Place("Prefab/Scene/UIRoot").GetComponent<Canvas>().worldCamera = Camera.main;
            new GameObject("BGRoot").tag = "BGRoot";
            Place("Prefab/Scene/FightSceneManager");
        }
    }
}
