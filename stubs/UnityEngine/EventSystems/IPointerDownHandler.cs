// Stand-in for UnityEngine.EventSystems.IPointerDownHandler (Unity UI package): a component that
// hears a press that starts on its object (sent by Engine.Press, Tap and Drag).
namespace UnityEngine.EventSystems
{
    public interface IPointerDownHandler
    {
        void OnPointerDown(PointerEventData eventData);
    }
}
