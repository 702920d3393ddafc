namespace ZendaRa
{
    /// <summary>
    /// 界面语言
    /// </summary>
    public enum LanguageType
    {
        CN,
        EN,
        /// <summary>
        /// EN 的另一个名字
        /// </summary>
        English = EN
    }
}
