// Stand-in for UnityEngine.EventSystems.PointerEventData (Unity UI package): where a press is, in
// screen pixels, and which finger made it.
namespace UnityEngine.EventSystems
{
    public class PointerEventData
    {
        public Vector2 position { get; set; }
        public int pointerId { get; set; }

        internal PointerEventData() { }
    }
}
