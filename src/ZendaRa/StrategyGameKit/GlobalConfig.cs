/*
 * GlobalDataConfig indexes the global constant rows by id in Init. ObjectPriceConfig has no Init
 * and exposes its price rows only as a list.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Linq;

namespace ZendaRa.StrategyGameKit
{
    [Serializable]
    public class GlobalDataConfig
    {
        [HideInInspector]
        public Dictionary<string, GlobalData> globalDataDictionary;

        public List<GlobalData> globalDataList;

        public void Init()
        {
            globalDataDictionary = globalDataList.ToDictionary(cd => { return cd.id; }, cd => { return cd; });
        }
    }
    /// <summary>
    /// 全局定价表
    /// </summary>
    [Serializable]
    public class ObjectPriceConfig
    {
        public List<ObjectPriceData> objectPriceDataList;
    }

}
