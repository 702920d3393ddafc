using UnityEngine;
using ZendaRa.StrategyGameKit;

/// <summary>
/// 由碰撞体找到它所属的角色
/// </summary>
public static class CharacterExtensions
{
    /// <summary>
    /// 射线命中的碰撞体所属的角色，不属于角色时返回 null
    /// </summary>
    public static Character GetCharacter(this RaycastHit2D hit)
    {
        return hit.collider.GetCharacter();
    }

    /// <summary>
    /// 碰撞体所在物体或其父物体上的角色，不属于角色时返回 null
    /// </summary>
    public static Character GetCharacter(this Collider2D collider)
    {
        return collider.GetComponentInParent<Character>();
    }
}
