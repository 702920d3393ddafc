using System;
using UnityEngine;
using ZendaRa;

[Serializable]
public class DropItem
{
    public string id;
    /// <summary>
    /// 掉落货币类型
    /// </summary>
    public GameCashType cashType;
    /// <summary>
    /// 货币数值
    /// </summary>
    public int currency;
    /// <summary>
    /// 掉落概率
    /// </summary>
    public float chance;
}
