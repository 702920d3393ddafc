using System;

/// <summary>
/// AI数据
/// </summary>
[Serializable]
public class AIData
{
    public string id;                   // ID
    /// <summary>
    /// Configuration record for an AI dodge behaviour, read from data tables.
    /// </summary>
    public int triggerTimes;            // 触发起次数
    public float triggerChance;         // 触发概率
    public bool forward;                // 向前闪避或者是向后闪避
    public float dodgeDistance_min;     // 躲避距离下限
    public float dodgeDistance_max;     // 躲避距离上限
    public string animationName;        // 动画名字
}
