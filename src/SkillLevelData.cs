using System;
using ZendaRa;

/// <summary>
/// 法术等级数据, keyed by the spell id and the two-digit level; its prices buy that level in the
/// magic lab
/// </summary>
[Serializable]
public class SkillLevelData : ZendaRaObject
{
    public string id;
    /// <summary>
    /// 伤害倍率, replaces the damage box's damage rate
    /// </summary>
    public float addValue1;
    /// <summary>
    /// Buff数值, replaces the buff value; -1 keeps the table value
    /// </summary>
    public float addValue2;
}
