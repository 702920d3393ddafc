/*
 * A text table asset whose Init turns the serialized key and text list into a dictionary for
 * lookup.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace ZendaRa
{
    /// <summary>
    /// 文本表资源（Resources/Localization/Texts）：按 key 查文本
    /// </summary>
    public class LTLocalizationData : XJScriptableObject
    {
        [HideInInspector]
        public Dictionary<string, string> textDictionary;

        public List<LTLocalizationText> textList;

        public override void Init()
        {
            base.Init();
            // ToDictionary throws on a duplicate or null key, so each key must appear only once in
            // textList.
            textDictionary = textList.ToDictionary(t => t.key, t => t.text);
        }
    }
}
