using UnityEngine;
using ZendaRa;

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
            Engine.AddScene("HomeScene", HomeScene);
            Engine.AddScene("FightScene_Test", FightScene);
            Engine.AddScene("FightScene", FightScene);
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

        // The home menu: its manager (background, hero carousel, menu), the tutorial manager, the
        // camera that the background canvas and the carousel taps use, and the UI canvas.
        static void HomeScene()
        {
            Place("Prefab/Scene/HomeCamera");
            Place("Prefab/Scene/UIRoot").GetComponent<Canvas>().worldCamera = Camera.main;
            new GameObject("HomeSceneManager").AddComponent<HomeSceneManager>();
            new GameObject("GuideManager").AddComponent<GuideManager>();
        }

        // The fight: the camera, the UI canvas, the background root, the fight manager with its
        // unit loader, and the touch controller (spell drags, panning) whose target the camera
        // follows.
        static void FightScene()
        {
            Place("Prefab/Scene/FightCamera");
            Place("Prefab/Scene/UIRoot").GetComponent<Canvas>().worldCamera = Camera.main;
            new GameObject("BGRoot").tag = "BGRoot";
            Place("Prefab/Scene/FightSceneManager");
            Place("Prefab/Scene/SceneController").GetComponent<SceneController>().mainCamera = Camera.main;
        }
    }
}
