// Stand-in for UnityEngine.ICanvasRaycastFilter: a component on a UI object (or above it) that
// decides whether a touch at a screen point may land on that object; the Engine's touches ask it.
namespace UnityEngine
{
    public interface ICanvasRaycastFilter
    {
        bool IsRaycastLocationValid(Vector2 sp, Camera eventCamera);
    }
}
