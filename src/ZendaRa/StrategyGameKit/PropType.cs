namespace ZendaRa.StrategyGameKit
{
    /// <summary>
    /// What an attack's segments are: damage box ids or projectile ids.
    /// </summary>
    public enum PropType
    {
        DamageBox,
        Projectile
    }
}
