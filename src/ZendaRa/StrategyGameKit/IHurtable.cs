/*
 * The contract for a hit box: it names its owning Character and accepts DamageInfo.
 */
namespace ZendaRa.StrategyGameKit
{
    /// <summary>
    /// 可受伤害的碰撞盒
    /// </summary>
    public interface IHurtable
    {
        Character Character { get; }

        void Damage(DamageInfo info);
    }
}
