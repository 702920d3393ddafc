namespace ZendaRa.StrategyGameKit
{
    /// <summary>
    /// 弹道类型
    /// </summary>
    public enum PathType
    {
        /// <summary>
        /// 直线, aimed at the target
        /// </summary>
        StraightLine_AimTarget,
        /// <summary>
        /// 抛物线, aimed at the target
        /// </summary>
        Parabola_AimTarget,
        /// <summary>
        /// 直线, along the table's degree
        /// </summary>
        StraightLine_NoTarget,
        /// <summary>
        /// 抛物线, along the table's degree
        /// </summary>
        Parabola_NoTarget
    }
}
