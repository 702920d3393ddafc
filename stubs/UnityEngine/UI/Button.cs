// Stand-in for UnityEngine.UI.Button (Unity UI package): a Selectable whose onClick the Engine
// driver invokes (Engine.Click).
using System;
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class Button : Selectable
    {
        [Serializable]
        public class ButtonClickedEvent : UnityEvent { }

        public ButtonClickedEvent onClick = new ButtonClickedEvent();
    }
}
