/*
 * NPC rows are serialized as a list and indexed by Id in Init. The Inspector hides the dictionary,
 * which is null until Init runs.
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
    public class NPCConfig
    {
        [HideInInspector]
        public Dictionary<string, NPCData> npcDataDictionary;

        public List<NPCData> npcDataList;

        public void Init()
        {
            npcDataDictionary = npcDataList.ToDictionary(cd => { return cd.Id; }, cd => { return cd; });
        }
    }
}
