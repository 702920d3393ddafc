// Stand-in for UnityEngine.UI.CanvasScaler (Unity UI package): holds the scaling value; nothing is
// laid out.
namespace UnityEngine.UI
{
    [RequireComponent(typeof(Canvas))]
    public class CanvasScaler : MonoBehaviour
    {
        public float matchWidthOrHeight;
    }
}
