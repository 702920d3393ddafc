/*
 * Builds an id-keyed dictionary over recharge rows. Init must be called before
 * rechargeDataDictionary is read, and repeated ids make it throw.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Linq;

namespace ZendaRa.StrategyGameKit
{
    [Serializable]
    public class RechargeDataConfig
    {
        public List<RechargeData> rechargeDataList;

        public Dictionary<string, RechargeData> rechargeDataDictionary;

        public void Init()
        {
            rechargeDataDictionary = rechargeDataList.ToDictionary(cd => { return cd.id; }, cd => { return cd; });
        }

    }
    
}
