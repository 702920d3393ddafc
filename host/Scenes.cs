using UnityEngine;
using UnityEngine.UI;
using ZendaRa;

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
            Engine.AddScene("HomeScene", HomeScene);
        }

        static void LoadingScene()
        {
            new GameObject("LoadingSceneManager").AddComponent<LoadingSceneManager>();
        }

        // The home menu: its manager (background, hero carousel, menu), the tutorial manager, the
        // camera the background canvas and the carousel taps use, and the UI canvas.
        static void HomeScene()
        {
            GameObject camera = new GameObject("Main Camera");
            camera.tag = "MainCamera";
            camera.transform.position = new Vector3(0, 0, -10);
            Camera cam = camera.AddComponent<Camera>();
            cam.orthographic = true;
            cam.orthographicSize = 5;

            GameObject canvas = new GameObject("Canvas");
            canvas.tag = "UIRoot";
            RectTransform rect = canvas.AddComponent<RectTransform>();
            rect.sizeDelta = new Vector2(Screen.width, Screen.height);
            rect.position = new Vector3(Screen.width / 2f, Screen.height / 2f, 0);
            canvas.AddComponent<Canvas>().renderMode = RenderMode.ScreenSpaceOverlay;
            canvas.AddComponent<CanvasScaler>();
            canvas.AddComponent<ScreenAdaptation>();

            new GameObject("HomeSceneManager").AddComponent<HomeSceneManager>();
            new GameObject("GuideManager").AddComponent<GuideManager>();
        }
    }
}
