using System;

/// <summary>
/// 出兵单位: a unit id and the time to wait before the next one.
/// </summary>
[Serializable]
public class CharacterUnit
{
    /// <summary>
    /// 敌方为NPC ID, 己方为角色ID
    /// </summary>
    public string Id;
    /// <summary>
    /// 距下一次出兵的时间
    /// </summary>
    public float nextGap;
}
