namespace ZendaRa.StrategyGameKit
{
    /// <summary>
    /// 投射物基类
    /// </summary>
    public abstract class Projectile : PoolObject
    {
        /// <summary>
        /// 发射该投射物的攻击ID
        /// </summary>
        public string AttackDataId { get; set; }

        /// <summary>
        /// 落地
        /// </summary>
        public abstract void HitGround();
    }
}
