/*
 * Equipment rows are edited as a list and indexed by id in Init. The dictionary is hidden in the
 * Inspector and is null until Init runs.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Linq;

/// <summary>
/// 出战者配置
/// </summary>
namespace ZendaRa.StrategyGameKit
{
    [Serializable]
    public class EquipConfig
    {
        [HideInInspector]
        public Dictionary<string, EquipData> equipDataDictionary;

        public List<EquipData> equipDataList;

        public void Init()
        {
            equipDataDictionary = equipDataList.ToDictionary(cd => { return cd.id; }, cd => { return cd; });
        }
    }
}
