// Stand-in for UnityEngine.UI.Selectable (Unity UI package): the base of Button; holds whether it
// can be used and the graphic that shows it (the Image on the same object when none is set).
namespace UnityEngine.UI
{
    public class Selectable : MonoBehaviour
    {
        public bool interactable = true;
        public Graphic targetGraphic;

        public Image image
        {
            get { return targetGraphic as Image ?? GetComponent<Image>(); }
            set { targetGraphic = value; }
        }

        public bool IsInteractable() => interactable && isActiveAndEnabled;
    }
}
