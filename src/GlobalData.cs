using System;

/// <summary>
/// 全局数据
/// </summary>
[Serializable]
public class GlobalData
{
    public string id;               // ID
    public float value;             // 数值
    public string description;      // 描述
}
