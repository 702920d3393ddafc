/*
 * Serializable saved-object record pairing a lineup slot id with an initOwn integer.
 */
using System;
using ZendaRa;

/// <summary>
/// 阵容解锁槽数据
/// </summary>
[Serializable]
public class EmbattleUnlockSlotData : ZendaRaObject
{
    public string id;
    public int initOwn;
}
