namespace ZendaRa.StrategyGameKit
{
    /// <summary>
    /// 输入状态 of a button or an axis.
    /// </summary>
    public enum ButtonState
    {
        NONE,
        /// <summary>
        /// 按下或按住
        /// </summary>
        DOWN_OR_HELD
    }
}
