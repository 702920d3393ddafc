namespace ZendaRa.StrategyGameKit
{
    /// <summary>
    /// 空中: the fallback of a character that is not grounded and has no movement for its
    /// state; the Character's own gravity makes it fall.
    /// </summary>
    public class AirMovement : Movement
    {
        public override AnimationState AnimationState
        {
            get { return AnimationState.FLY1; }
        }

        public override bool ShouldSnapToGround
        {
            get { return false; }
        }
    }
}
