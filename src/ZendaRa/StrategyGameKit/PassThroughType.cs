namespace ZendaRa.StrategyGameKit
{
    /// <summary>
    /// 子弹穿透类型
    /// </summary>
    public enum PassThroughType
    {
        /// <summary>
        /// 无穿透, bursts on the first hit
        /// </summary>
        NotPass,
        /// <summary>
        /// 伤害穿透, bursts on every character it passes
        /// </summary>
        DamagePass,
        /// <summary>
        /// 非伤害穿透, bursts when it falls below the target
        /// </summary>
        NoDamagePass
    }
}
