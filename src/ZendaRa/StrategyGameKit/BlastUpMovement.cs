namespace ZendaRa.StrategyGameKit
{
    /// <summary>
    /// 击飞: the subclass flies the character up and lands it; the AnimationBridge calls
    /// FinishBlastUp when the landing clip (FLY3) ends.
    /// </summary>
    public class BlastUpMovement : Movement
    {
        /// <summary>
        /// 剩余的向上速度, per frame
        /// </summary>
        public float BlastVelocityRemain { get; set; }

        public override bool ShouldSnapToGround
        {
            get { return false; }
        }

        public override Movement Init(Character character)
        {
            characterState = CharacterState.BEAT_UP;
            return base.Init(character);
        }

        /// <summary>
        /// 落地后起身: gives up control and hands over to the stand-up movement.
        /// </summary>
        public virtual void FinishBlastUp()
        {
            forceControl = false;
            character.State = CharacterState.STAND_UP;
        }
    }
}
