namespace ZendaRa.StrategyGameKit
{
    /// <summary>
    /// 方向
    /// </summary>
    public enum Direction
    {
        Left,
        Right
    }
}
