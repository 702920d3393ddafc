// Stand-in for UnityEngine.UI.HorizontalLayoutGroup (Unity UI package): keeps its active children
// in a row from the left edge of its rect, each as wide as its rect times its scale, spacing
// apart and centred on the row's height, as Unity's layout rebuild places them; laid out each
// frame after the scripts' Update.
namespace UnityEngine.UI
{
    [RequireComponent(typeof(RectTransform))]
    public class HorizontalLayoutGroup : MonoBehaviour
    {
        public float spacing;

        void LateUpdate()
        {
            var rt = (RectTransform)transform;
            float x = rt.rect.xMin;
            foreach (Transform t in transform)
            {
                if (!t.gameObject.activeSelf || !(t is RectTransform child)) continue;
                float width = child.sizeDelta.x * child.localScale.x;
                float y = rt.rect.center.y + (child.pivot.y - 0.5f) * child.sizeDelta.y * child.localScale.y;
                child.anchoredPosition = new Vector2(x + child.pivot.x * width, y);
                x += width + spacing;
            }
        }
    }
}
