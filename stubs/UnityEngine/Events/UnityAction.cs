// Stand-in for UnityEngine.Events.UnityAction (Unity engine API): the callback a UnityEvent calls.
namespace UnityEngine.Events
{
    public delegate void UnityAction();
}
