/*
 * Indexes stage rows by id and caches the row count so RandomAEndlessStage can draw random rows.
 * Init must run before any draw.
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
    public class StageDataConfig
    {

        public List<StageData> stageDataList;

        public Dictionary<string, StageData> stageDataDictionary;

        private int count;
        private int index;
        public void Init()
        {
            stageDataDictionary = stageDataList.ToDictionary(cd => { return cd.id; }, cd => { return cd; });
            count = stageDataList.Count;
        }

        /// <summary>
        /// 随机生成一个无尽关卡 以“9”开头的stageid为无尽模式
        /// </summary>
        /// <returns></returns>
        public string RandomAEndlessStage()
        {
            // Draws rows uniformly until one id begins with "9". The list must hold at least one
            // such id, or the loop never returns. If an empty id is drawn, Substring throws.
            while (true)
            {
                index = UnityEngine.Random.Range(0, count);
                if (stageDataList[index].id.Substring(0, 1).Equals("9"))
                {
                    return stageDataList[index].id;
                }
            }
        }

    }
}
