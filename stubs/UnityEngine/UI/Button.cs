// Stand-in for UnityEngine.UI.Button (Unity UI package): a button whose onClick the Engine driver
// invokes (Engine.Click) while it is active, enabled and interactable; its image is the Image on
// the same object.
using System;
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class Button : MonoBehaviour
    {
        [Serializable]
        public class ButtonClickedEvent : UnityEvent { }

        public bool interactable = true;
        public ButtonClickedEvent onClick = new ButtonClickedEvent();

        public Image image => GetComponent<Image>();

        public bool IsInteractable() => interactable && isActiveAndEnabled;
    }
}
