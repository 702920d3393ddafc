namespace ZendaRa.StrategyGameKit
{
    /// <summary>
    /// 无穿透: bursts on the first character it hits.
    /// </summary>
    public class Projectile_SingleDamage : Projectile_Wiard
    {
    }
}
