namespace ZendaRa.StrategyGameKit
{
    /// <summary>
    /// 可被射线探测的角色: the owner a raycast probe belongs to.
    /// </summary>
    public interface IMob
    {
    }
}
