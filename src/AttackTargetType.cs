using System;

/// <summary>
/// 攻击目标类型, combined as flags
/// </summary>
[Flags]
public enum AttackTargetType
{
    None = 0,
    ToGround = 1,
    ToSky = 2,
    ToBuilding = 4
}
