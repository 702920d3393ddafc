/*
 * A stand-up Movement that reports the STANDUP animation and sets the character state to STAND_UP
 * before the shared Init runs.
 */
namespace ZendaRa.StrategyGameKit
{
    /// <summary>
    /// 起身, after landing from a knock-up.
    /// </summary>
    public class StandUpMovement : Movement
    {
        public override AnimationState AnimationState
        {
            get { return AnimationState.STANDUP; }
        }

        public override Movement Init(Character character)
        {
            characterState = CharacterState.STAND_UP;
            return base.Init(character);
        }
    }
}
