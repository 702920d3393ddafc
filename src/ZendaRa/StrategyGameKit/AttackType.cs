namespace ZendaRa.StrategyGameKit
{
    /// <summary>
    /// 攻击类型. Unit attacks are normal, skill or passive; the hero's spells instead say where
    /// the spell is placed when it is dragged onto the field.
    /// </summary>
    public enum AttackType
    {
        /// <summary>
        /// 普通攻击
        /// </summary>
        NormalAttack,
        /// <summary>
        /// 技能, chosen before normal attacks when ready
        /// </summary>
        Skill,
        /// <summary>
        /// 被动, fired once when the unit is set up
        /// </summary>
        PassiveAttack,
        /// <summary>
        /// 地面, follows the finger along the ground
        /// </summary>
        GroundSlideable,
        /// <summary>
        /// 地面, at a fixed point
        /// </summary>
        GroundNoSlideable,
        /// <summary>
        /// 地面或空中, at a fixed point
        /// </summary>
        GroundAndSkyNoSlideable
    }
}
