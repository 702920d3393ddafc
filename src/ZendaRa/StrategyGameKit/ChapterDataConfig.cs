/*
 * Indexes chapter rows by id. ChapterDataDictionary is null until Init runs, and two rows sharing
 * an id make Init throw.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Linq;

namespace ZendaRa.StrategyGameKit
{
    [Serializable]
    public class ChapterDataConfig
    {
        public List<ChapterData> ChapterDataList;

        public Dictionary<string, ChapterData> ChapterDataDictionary;

        public void Init()
        {
            ChapterDataDictionary = ChapterDataList.ToDictionary(cd => { return cd.id; }, cd => { return cd; });
        }
    }
}
