using UnityEngine;

namespace ZendaRa
{
    /// <summary>
    /// 多语言文本：界面按 key 取文本，按 LanguageType 决定用文字还是图片标题
    /// </summary>
    public static class LTLocalization
    {
        public const string TextTablePath = "Localization/Texts";

        public static LanguageType LanguageType = LanguageType.EN;

        private static LTLocalizationData textTable;

        /// <summary>
        /// 加载文本表，框架启动时调用
        /// </summary>
        public static void Init()
        {
            textTable = Resources.Load<LTLocalizationData>(TextTablePath);
            textTable.Init();
        }

        /// <summary>
        /// 表里没有的 key 返回 null
        /// </summary>
        public static string GetText(string key)
        {
            string text;
            textTable.textDictionary.TryGetValue(key, out text);
            return text;
        }
    }
}
