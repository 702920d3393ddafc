/*
 * A dodge Movement that reports the BACK animation and sets the character state to DODGE before
 * the shared Init runs.
 */
namespace ZendaRa.StrategyGameKit
{
    /// <summary>
    /// 闪避
    /// </summary>
    public class DodgeMovement : Movement
    {
        public override AnimationState AnimationState
        {
            get { return AnimationState.BACK; }
        }

        public override Movement Init(Character character)
        {
            characterState = CharacterState.DODGE;
            return base.Init(character);
        }
    }
}
