/*
 * Carries the new and previous animation state of one change as event arguments, and its values
 * can be replaced after construction.
 */
namespace ZendaRa.StrategyGameKit
{
    /// <summary>
    /// 动画状态改变事件参数; the Character reuses one instance for every change.
    /// </summary>
    public class AnimationEventArgs : System.EventArgs
    {
        public AnimationEventArgs(AnimationState state, AnimationState previousState)
        {
            State = state;
            PreviousState = previousState;
        }

        public AnimationState State { get; protected set; }

        public AnimationState PreviousState { get; protected set; }

        /// <summary>
        /// Overwrites both values in place, so a listener that keeps this object sees the values of
        /// later changes.
        /// </summary>
        public virtual void UpdateAnimationEventArgs(AnimationState state, AnimationState previousState)
        {
            State = state;
            PreviousState = previousState;
        }
    }
}
