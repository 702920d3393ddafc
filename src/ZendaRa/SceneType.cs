namespace ZendaRa
{
    /// <summary>
    /// 场景类型
    /// </summary>
    public enum SceneType
    {
        HOMESCENE,
        FIGHTSCENE,
    }
}
