namespace ZendaRa.StrategyGameKit
{
    /// <summary>
    /// 碰撞框形状
    /// </summary>
    public enum BoxType
    {
        Square,
        Circle
    }
}
