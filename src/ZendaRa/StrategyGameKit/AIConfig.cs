/*
 * Builds an id-keyed lookup of AI entries from the serialized list. Init must run before
 * aiDictionary is read, and duplicate ids make ToDictionary throw.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Linq;

namespace ZendaRa.StrategyGameKit
{
    [Serializable]
    public class AIConfig
    {
        public List<AIData> aiList;
        public Dictionary<string, AIData> aiDictionary;

        public void Init()
        {
            aiDictionary = aiList.ToDictionary(cd => { return cd.id; }, cd => { return cd; });

        }
    }
}
