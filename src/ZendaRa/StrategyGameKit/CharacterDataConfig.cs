/*
 * Indexes character rows by Id and character growth rows by a composite key. Each table has its
 * own Init, which must run before its dictionary is used.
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
    public class CharacterDataConfig
    {

        public List<CharacterData> characterDataList;
        public Dictionary<string, CharacterData> characterDataDictionary;

        public void Init()
        {
            for (int i = 0; i < characterDataList.Count; i++)
            {
                characterDataList[i].Init();
            }

            characterDataDictionary = characterDataList.ToDictionary(cd => { return cd.Id; }, cd => { return cd; });

        }
    }

    [Serializable]
    public class CharacterGrowDataConfig
    {
        public List<CharacterGrowData> characterGrowDataList;
        public Dictionary<string, CharacterGrowData> characterGrowDataDictionary;

        public void Init()
        {
            // The key joins characterId and level with no separator, so id "2001" at level 3 gives
            // "20013". Lookups must build the key the same way, and two pairs that join to the
            // same text make Init throw.
            characterGrowDataDictionary = characterGrowDataList.ToDictionary(cd => { return cd.characterId + cd.level; }, cd => { return cd; });
        }
    }
}
