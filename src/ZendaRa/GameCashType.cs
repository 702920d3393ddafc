namespace ZendaRa
{
    /// <summary>
    /// 掉落货币类型
    /// </summary>
    public enum GameCashType
    {
        GOLD,
        DIAMOND
    }
}
