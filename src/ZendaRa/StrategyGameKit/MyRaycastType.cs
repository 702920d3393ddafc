namespace ZendaRa.StrategyGameKit
{
    /// <summary>
    /// 射线类型: which probe of a character a raycast is.
    /// </summary>
    [System.Flags]
    public enum MyRaycastType
    {
        FOOT = 1,
        SIDE_LEFT = 2,
        SIDE_RIGHT = 4
    }
}
