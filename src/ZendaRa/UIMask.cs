/*
 * Builds a full-size Image behind its parent's other children to block clicks to the views below.
 * When asked, it also closes the top view through ContextManager when the mask is tapped.
 */
using UnityEngine;
using UnityEngine.UI;

namespace ZendaRa
{
    /// <summary>
    /// 界面背后的模态遮罩：铺满父物体，挡住下层界面的点击；touchToClose 时点击遮罩关闭栈顶界面
    /// </summary>
    public class UIMask : MonoBehaviour
    {
        public static UIMask Create(Color color, Transform parent, bool touchToClose)
        {
            GameObject go = new GameObject("UIMask", typeof(RectTransform));
            RectTransform rectTransform = go.GetComponent<RectTransform>();
            rectTransform.SetParent(parent, false);
            // As the first sibling, the mask draws beneath the rest of the parent's children, so
            // the view stays on top of it.
            rectTransform.SetAsFirstSibling();
            rectTransform.anchorMin = Vector2.zero;
            rectTransform.anchorMax = Vector2.one;
            // Zero offsets with 0 to 1 anchors stretch the mask to cover the parent exactly.
            rectTransform.offsetMin = Vector2.zero;
            rectTransform.offsetMax = Vector2.zero;

            Image image = go.AddComponent<Image>();
            image.color = color;
            if (touchToClose)
            {
                go.AddComponent<Button>().onClick.AddListener(delegate { ContextManager.Instance.Pop(); });
            }
            return go.AddComponent<UIMask>();
        }
    }
}
