// Stand-in for UnityEngine.WaitForSecondsRealtime (Unity engine API): a coroutine wait in unscaled time.
namespace UnityEngine
{
    public class WaitForSecondsRealtime : CustomYieldInstruction
    {
        readonly double m_Until;
        public WaitForSecondsRealtime(float time) { m_Until = Time.unscaledTimeAsDouble + time; }
        public override bool keepWaiting => Time.unscaledTimeAsDouble < m_Until;
    }
}
