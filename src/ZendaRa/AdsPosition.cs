namespace ZendaRa
{
    /// <summary>
    /// 插屏广告出现的位置
    /// </summary>
    public enum AdsPosition
    {
        /// <summary>
        /// 一局战斗结束离开战斗场景时
        /// </summary>
        GameMiddle
    }
}
