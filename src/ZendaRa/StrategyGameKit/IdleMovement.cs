namespace ZendaRa.StrategyGameKit
{
    /// <summary>
    /// 战斗待机: the character stands still.
    /// </summary>
    public class IdleMovement : Movement
    {
        public override Movement Init(Character character)
        {
            characterState = CharacterState.IDLE_FIGHT;
            return base.Init(character);
        }
    }
}
