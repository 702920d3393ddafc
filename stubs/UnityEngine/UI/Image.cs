// Stand-in for UnityEngine.UI.Image (Unity UI package): holds the sprite and how much of it shows;
// fillAmount stays within 0..1. The UI read-out shows both.
namespace UnityEngine.UI
{
    public class Image : Graphic
    {
        public Sprite sprite;
        [SerializeField] float m_FillAmount = 1;

        public float fillAmount { get { return m_FillAmount; } set { m_FillAmount = Mathf.Clamp01(value); } }

        public void SetNativeSize() { }
    }
}
