/*
 * Keeps two separate tables, ordinary slot unlocks and magic slot unlocks, and Init indexes each
 * one by id. The two id spaces are independent, so one id may appear in both lists, but a repeat
 * within one list throws.
 */
using System;
using System.Collections.Generic;
using System.Linq;



namespace ZendaRa.StrategyGameKit
{

    [Serializable]
    public class EmbattleUnlockDataConfig
    {

        public List<EmbattleUnlockSlotData> EmbattleUnlockDataList;

        public Dictionary<string, EmbattleUnlockSlotData> EmbattleUnlockDataDictionary;
        public List<EmbattleUnlockMagicSlotData> EmbattleUnlockMagicDataList;

        public Dictionary<string, EmbattleUnlockMagicSlotData> EmbattleUnlockMagicDataDictionary;

        public void Init()
        {
            EmbattleUnlockDataDictionary = EmbattleUnlockDataList.ToDictionary(cd => { return cd.id; }, cd => { return cd; });
            EmbattleUnlockMagicDataDictionary = EmbattleUnlockMagicDataList.ToDictionary(cd => { return cd.id; }, cd => { return cd; });
        }
    }
}
