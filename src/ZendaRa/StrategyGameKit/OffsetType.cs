namespace ZendaRa.StrategyGameKit
{
    /// <summary>
    /// 特效偏移类型
    /// </summary>
    public enum OffsetType
    {
        /// <summary>
        /// 世界坐标偏移
        /// </summary>
        World,
        /// <summary>
        /// 随伤害框旋转的偏移
        /// </summary>
        Local
    }
}
