namespace ZendaRa.StrategyGameKit
{
    /// <summary>
    /// 受击
    /// </summary>
    public class DamageMovement : Movement
    {
        /// <summary>
        /// 本次受击的伤害信息, null when the hit came from no damage box
        /// </summary>
        public DamageInfo DamageInfo { get; set; }

        public override AnimationState AnimationState
        {
            get { return AnimationState.DAMAGE; }
        }

        public override Movement Init(Character character)
        {
            characterState = CharacterState.DAMAGE;
            DamageInfo = null;
            return base.Init(character);
        }
    }
}
