namespace ZendaRa.StrategyGameKit
{
    /// <summary>
    /// 阵营
    /// </summary>
    public enum TeamType
    {
        Player,
        Opponent
    }
}
