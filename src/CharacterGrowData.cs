using System;
using UnityEngine;
using ZendaRa;

/// <summary>
/// 角色升级属性
/// </summary>
[Serializable]
public class CharacterGrowData : ZendaRaObject
{
    [HideInInspector]
    public string characterId;//角色ID
    /// <summary>
    /// The level is stored as a string, not a number.
    /// </summary>
    public string level;//要升的等级
    public float attack;//攻击力
    public float defence;//防御力
    public float hp;//血量  
    public string skeletonName;//皮肤名
}
