/*
 * Indexes skill level rows by id. SkillLevelDataDictionary is null until Init runs, and a repeated
 * id in the list makes Init throw.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Linq;

namespace ZendaRa.StrategyGameKit
{
    [Serializable]
    public class SkillLevelDataConfig
    {
        public List<SkillLevelData> SkillLevelDataList;
        public Dictionary<string, SkillLevelData> SkillLevelDataDictionary;

        public void Init()
        {
            SkillLevelDataDictionary = SkillLevelDataList.ToDictionary(cd => { return cd.id; }, cd => { return cd; });
        }
    }
}
