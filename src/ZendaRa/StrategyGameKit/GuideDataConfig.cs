/*
 * Indexes guide rows by their ID field. The dictionary is null before Init, and rows that repeat
 * an ID make Init throw.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Linq;

namespace ZendaRa.StrategyGameKit
{
    [Serializable]
    public class GuideDataconfig
    {
        public List<GuideData> guideDataList;

        public Dictionary<string, GuideData> guideDataDictionary;

        public void Init()
        {
            guideDataDictionary = guideDataList.ToDictionary(gd => { return gd.ID; }, gd => { return gd; });
        }
    }
}
