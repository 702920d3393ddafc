namespace ZendaRa
{
    /// <summary>
    /// 游戏模式. Main, MainMission, Normal, Stage and Story are names of the one main-mission
    /// mode, so the files that test different names agree; Endless is the other mode.
    /// </summary>
    public enum GameMode
    {
        Main = 0,
        MainMission = 0,
        Normal = 0,
        Stage = 0,
        Story = 0,
        Endless = 1
    }
}
