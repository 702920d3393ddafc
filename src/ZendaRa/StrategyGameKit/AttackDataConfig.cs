/*
 * Holds the attack, projectile, damage box and buff tables as serialized lists, and Init turns
 * each one into a dictionary keyed by its id. The dictionaries stay null until Init runs. A
 * duplicate id in any list makes ToDictionary throw, which leaves the later dictionaries unbuilt.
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
    public class AttackDataConfig
    {

        public List<AttackData> attackDataList;
        public Dictionary<string, AttackData> attackDataDictionary;

        public List<ProjectileData> projectileDataList;
        public Dictionary<string, ProjectileData> projectileDataDictionary;

        public List<DamageBoxData> damageBoxDataList;
        public Dictionary<string, DamageBoxData> damageBoxDataDictionary;

         public List<BuffData> buffDataList;
        public Dictionary<string, BuffData> buffDataDictionary;

        public void Init()
        {
            // Each attack entry is initialized before the lookups are built, so the dictionary
            // holds the same prepared objects as the list.
            for (int i = 0; i < attackDataList.Count; i++)
            {
                attackDataList[i].Init();
            }


            attackDataDictionary = attackDataList.ToDictionary(ad => { return ad.id; }, ad => { return ad; });
            projectileDataDictionary = projectileDataList.ToDictionary(pd => { return pd.id; }, pd => { return pd; });
            damageBoxDataDictionary = damageBoxDataList.ToDictionary(dd => { return dd.id; }, dd => { return dd; });
             buffDataDictionary = buffDataList.ToDictionary(bd=> { return bd.id; }, bd => { return bd; });

        }
    }
}
