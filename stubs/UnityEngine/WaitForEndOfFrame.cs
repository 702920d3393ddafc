// Stand-in for UnityEngine.WaitForEndOfFrame (Unity engine API): resumes after LateUpdate of the frame.
namespace UnityEngine
{
    public sealed class WaitForEndOfFrame : YieldInstruction
    {
    }
}
