// Stand-in for UnityEngine.UI.Graphic (Unity UI package): the base of Text and Image; holds the
// colour. It lives on a RectTransform.
namespace UnityEngine.UI
{
    [RequireComponent(typeof(RectTransform))]
    public class Graphic : MonoBehaviour
    {
        public Color color = Color.white;
    }
}
