using System;
using UnityEngine;
using ZendaRa.StrategyGameKit;

/// <summary>
/// NPC数据
/// </summary>
[Serializable]
public class NPCData
{
    /// <summary>
    /// NPCID
    /// </summary>
    public string Id;
    /// <summary>
    /// 角色ID
    /// </summary>
    public string characterId;
    /// <summary>
    /// 角色攻击力
    /// </summary>
    public float attack;
    /// <summary>
    /// 角色防御力
    /// </summary>
    public float defence;
    /// <summary>
    /// 角色血量
    /// </summary>
    public float hp;
    /// <summary>
    /// AIid
    /// </summary>
    public string aiId;
    /// <summary>
    ///皮肤名
    /// </summary>
    public string skinName;
    /// <summary>
    /// 结算掉落包ID
    /// </summary>
    public string dropPackageId;
    /// <summary>
    /// 怪物的概率掉落的小喇叭
    /// </summary>
    public float dropChance;
    /// <summary>
    /// 角色名
    /// </summary>
    public string characterName;
}
