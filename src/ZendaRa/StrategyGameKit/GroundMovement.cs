namespace ZendaRa.StrategyGameKit
{
    /// <summary>
    /// 行走: the subclass moves the character by the input axis each frame.
    /// </summary>
    public class GroundMovement : Movement
    {
        protected BaseInput input;

        public override AnimationState AnimationState
        {
            get { return AnimationState.MOBILE0; }
        }

        public override Movement Init(Character character)
        {
            characterState = CharacterState.GROUND;
            input = character.Input;
            return base.Init(character);
        }
    }
}
