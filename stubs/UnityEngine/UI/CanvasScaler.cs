// Stand-in for UnityEngine.UI.CanvasScaler (Unity UI package): holds the scaling values; nothing is
// laid out.
namespace UnityEngine.UI
{
    [RequireComponent(typeof(Canvas))]
    public class CanvasScaler : MonoBehaviour
    {
        public Vector2 referenceResolution = new Vector2(800, 600);
        public float matchWidthOrHeight;
    }
}
