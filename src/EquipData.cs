using System;
using ZendaRa;

/// <summary>
/// 装备数据
/// </summary>
[Serializable]
public class EquipData : ZendaRaObject
{
    public string id;
    public float defence;
    public float hp;
    public string equipSpriteName;
    /// <summary>
    /// 下一个等级的ID，仅仅只有武器有此属性
    /// </summary>
    public string nextLevelId;
    /// <summary>
    /// 描述的ID，用于读表
    /// </summary>
    public string DescribeId;
}
