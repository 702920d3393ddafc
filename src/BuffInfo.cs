using ZendaRa.StrategyGameKit;

/// <summary>
/// Buff信息: the table row of a buff and, when a skill level overrides it, the value to use
/// instead of BuffData.value.
/// </summary>
public class BuffInfo
{
    public BuffInfo(BuffData buffData)
    {
        BuffData = buffData;
    }

    public BuffInfo(BuffData buffData, float overrideValue)
    {
        BuffData = buffData;
        OverrideValue = true;
        OverridedValue = overrideValue;
    }

    public BuffData BuffData { get; private set; }

    /// <summary>
    /// 是否覆盖表中的数值
    /// </summary>
    public bool OverrideValue { get; private set; }

    public float OverridedValue { get; private set; }
}
