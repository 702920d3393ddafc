namespace ZendaRa.StrategyGameKit
{
    /// <summary>
    /// 死亡: the last movement of a life; the Character makes no transition once it is active.
    /// </summary>
    public class DeathMovement : Movement
    {
        public override AnimationState AnimationState
        {
            get { return AnimationState.DEAD; }
        }

        public override Movement Init(Character character)
        {
            characterState = CharacterState.DEAD;
            return base.Init(character);
        }
    }
}
