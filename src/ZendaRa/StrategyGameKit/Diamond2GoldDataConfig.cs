/*
 * Builds an id-keyed dictionary over the serialized Diamond2GoldData rows. The dictionary is null
 * until Init runs, and a repeated id makes Init throw.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Linq;

namespace ZendaRa.StrategyGameKit
{
    [Serializable]
    public class Diamond2GoldDataConfig
    {
        public List<Diamond2GoldData> diamond2GoldDataList;

        public Dictionary<string, Diamond2GoldData> diamond2GoldDataDictionary;

        public void Init()
        {
            diamond2GoldDataDictionary = diamond2GoldDataList.ToDictionary(cd => { return cd.id; }, cd => { return cd; });
        }
    }
}
