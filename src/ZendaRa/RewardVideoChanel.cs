namespace ZendaRa
{
    /// <summary>
    /// 激励视频的广告渠道，None 表示当前没有可播的视频
    /// </summary>
    public enum RewardVideoChanel
    {
        None,
        UNITY
    }
}
