// Stand-in for UnityEngine.EventSystems.PointerEventData (Unity UI package): where a press is, in
// screen pixels, and which finger made it.
namespace UnityEngine.EventSystems
{
    public class PointerEventData
    {
        public Vector2 position { get; set; }
        public Vector2 pressPosition { get; set; }
        public Vector2 delta { get; set; }
        public int pointerId { get; set; }
        public GameObject pointerPress { get; set; }

        internal PointerEventData() { }
    }
}
