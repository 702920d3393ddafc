// Stand-in for UnityEngine.UI.Graphic (Unity UI package): the base of Text and Image; holds the
// colour and whether pointer presses may land on it. It lives on a RectTransform.
namespace UnityEngine.UI
{
    [RequireComponent(typeof(RectTransform))]
    public class Graphic : MonoBehaviour
    {
        public Color color = Color.white;
        public bool raycastTarget = true;

        public RectTransform rectTransform => transform as RectTransform;
    }
}
