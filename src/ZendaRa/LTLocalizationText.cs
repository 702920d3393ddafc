/*
 * One serializable key and text pair from the localization table.
 */
using System;

namespace ZendaRa
{
    /// <summary>
    /// 文本表的一行
    /// </summary>
    [Serializable]
    public class LTLocalizationText
    {
        public string key;
        public string text;
    }
}
