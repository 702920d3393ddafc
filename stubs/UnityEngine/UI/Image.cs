// Stand-in for UnityEngine.UI.Image (Unity UI package): holds the sprite and how it would be
// filled; fillAmount stays within 0..1. The UI read-out shows the sprite.
namespace UnityEngine.UI
{
    public class Image : Graphic
    {
        public enum Type { Simple, Sliced, Tiled, Filled }

        public Sprite sprite;
        [SerializeField] Type m_Type;
        public bool preserveAspect;
        [SerializeField] float m_FillAmount = 1;

        // Prefab JSON names it "m_Type": "type" is the component's own key there.
        public Type type { get { return m_Type; } set { m_Type = value; } }
        public float fillAmount { get { return m_FillAmount; } set { m_FillAmount = Mathf.Clamp01(value); } }

        public void SetNativeSize() { }
    }
}
