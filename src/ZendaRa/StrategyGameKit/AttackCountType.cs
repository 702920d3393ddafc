namespace ZendaRa.StrategyGameKit
{
    /// <summary>
    /// 伤害人数类型
    /// </summary>
    public enum AttackCountType
    {
        /// <summary>
        /// 只伤害最前方的一个
        /// </summary>
        First,
        /// <summary>
        /// 伤害范围内所有
        /// </summary>
        All
    }
}
