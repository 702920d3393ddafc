/*
 * Indexes first-purchase rows by id. FirstPurchaseDataDictionary stays null until Init runs, and a
 * duplicate id in the list makes Init throw.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Linq;

namespace ZendaRa.StrategyGameKit
{
    [Serializable]
    public class FirstPurchaseDataConfig
    {
        public List<FirstPurchaseData> FirstPurchaseDataList;

        public Dictionary<string, FirstPurchaseData> FirstPurchaseDataDictionary;

        public void Init()
        {
            FirstPurchaseDataDictionary = FirstPurchaseDataList.ToDictionary(cd => { return cd.id; }, cd => { return cd; });
        }
    }
}
