/*
 * Weapon rows are serialized as a list and indexed by Id in Init. The dictionary is hidden in the
 * Inspector and stays null until Init runs.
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
    public class WeaponConfig
    {
        [HideInInspector]
        public Dictionary<string, WeaponData> weaponDataDictionary;

        public List<WeaponData> weaponDataList;

        public void Init()
        {
            weaponDataDictionary = weaponDataList.ToDictionary(cd => { return cd.Id; }, cd => { return cd; });
        }
    }
}
