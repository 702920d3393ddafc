/*
 * Serializable saved-object record pairing a magic slot id with an initOwn integer.
 */
using System;
using ZendaRa;

/// <summary>
/// 符咒解锁槽数据
/// </summary>
[Serializable]
public class EmbattleUnlockMagicSlotData : ZendaRaObject
{
    public string id;
    public int initOwn;
}
