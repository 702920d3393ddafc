// Stand-in for UnityEngine.AsyncOperation (Unity engine API): an operation that is already done.
namespace UnityEngine
{
    public class AsyncOperation : YieldInstruction
    {
        public bool isDone => true;
        public float progress => 1;
    }
}
