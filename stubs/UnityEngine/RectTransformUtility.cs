// Stand-in for UnityEngine.RectTransformUtility: whether a screen point lies in a UI object's rect,
// measured as the Engine's touches measure it (the camera of the object's canvas).
namespace UnityEngine
{
    public static class RectTransformUtility
    {
        public static bool RectangleContainsScreenPoint(RectTransform rect, Vector2 screenPoint, Camera cam) =>
            Engine.ScreenRect(rect.gameObject).Contains(screenPoint);
    }
}
