namespace ZendaRa
{
    /// <summary>
    /// 死亡类型
    /// </summary>
    public enum DeathType
    {
        /// <summary>
        /// 死亡只有动画
        /// </summary>
        PureAnimation,
        /// <summary>
        /// 布娃娃, not used by the game
        /// </summary>
        RagDoll,
        /// <summary>
        /// 特效加动画
        /// </summary>
        ParticleAndAnimation
    }
}
