/*
 * Indexes drop package rows by id so they can be fetched directly. Init must run first, and
 * duplicate ids in the list make ToDictionary throw.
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
    public class DropPackageConfig
    {

        public List<DropPackageData> dropPackageDataList;

        public Dictionary<string, DropPackageData> dropPackageDataDictionary;

        public void Init()
        {
            dropPackageDataDictionary = dropPackageDataList.ToDictionary(cd => { return cd.id; }, cd => { return cd; });
        }
    }
}
