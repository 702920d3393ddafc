// Stand-in for UnityEngine.WaitForFixedUpdate (Unity engine API): resumes on the next frame.
namespace UnityEngine
{
    public sealed class WaitForFixedUpdate : YieldInstruction
    {
    }
}
