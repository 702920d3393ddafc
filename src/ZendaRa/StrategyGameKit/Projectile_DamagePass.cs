namespace ZendaRa.StrategyGameKit
{
    /// <summary>
    /// 伤害穿透: keeps flying and bursts on every new character it passes.
    /// </summary>
    public class Projectile_DamagePass : Projectile_Wiard
    {
    }
}
