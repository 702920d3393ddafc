namespace ZendaRa.StrategyGameKit
{
    /// <summary>
    /// 非伤害穿透: passes characters unharmed and bursts once it falls below its target.
    /// </summary>
    public class Projectile_NoDamagePass : Projectile_Wiard
    {
    }
}
