namespace ZendaRa.StrategyGameKit
{
    /// <summary>
    /// Buff类型; each name is the Buff component class that carries it out.
    /// </summary>
    public enum BuffType
    {
        Buff_AntiDizzy,
        Buff_AntiFreeze,
        Buff_AntiFreeze_Temp,
        Buff_CallSkeleton,
        Buff_Dizzy,
        Buff_FinalDamageChange,
        Buff_FirstAttackAward,
        Buff_Freeze,
        Buff_ImmediatelyDie,
        Buff_PassThrough,
        Buff_Rush,
        Buff_SlowDown,
        Buff_SuperArmor
    }
}
