/*
 * One recipe row: two material character ids combine into a target character, with gold amounts
 * and a success rate kept alongside as plain values.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 出战者配置
/// </summary>
namespace ZendaRa.StrategyGameKit
{
    [Serializable]
    public class CharacterComposeData
    {
        public string characterId;      // 合成目标Id 如2001
        public string characterCompose1;// 材料1(如2011101)
        public string characterCompose2;// 材料2 (如 2011136)
        public int gold;
        public float successRate;
        public int successNeedGold;
    }
}
