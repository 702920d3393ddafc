/*
 * Serializable wrapper that holds the CharacterDamageData entries as one list field.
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
    public class CharacterDamageDataConfig
    {

        public List<CharacterDamageData> characterDamageDataList;

    }
}
