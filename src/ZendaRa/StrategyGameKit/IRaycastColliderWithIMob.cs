/*
 * Lets a raycast collider be linked to the IMob that owns it, and report that IMob.
 */
namespace ZendaRa.StrategyGameKit
{
    /// <summary>
    /// 属于某个角色的射线探测
    /// </summary>
    public interface IRaycastColliderWithIMob
    {
        IMob Mob { get; set; }
    }
}
