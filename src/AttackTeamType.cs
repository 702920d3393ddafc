using System;

/// <summary>
/// 攻击阵营类型, combined as flags
/// </summary>
[Flags]
public enum AttackTeamType
{
    None = 0,
    ToSelf = 1,
    ToAllOpponent = 2,
    ToAllTeammate = 4
}
