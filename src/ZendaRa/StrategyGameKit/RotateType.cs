namespace ZendaRa.StrategyGameKit
{
    /// <summary>
    /// 子弹旋转方式
    /// </summary>
    public enum RotateType
    {
        /// <summary>
        /// 保持初始方向
        /// </summary>
        Keep,
        /// <summary>
        /// 与速度方向一致
        /// </summary>
        WithVelocity,
        /// <summary>
        /// 以rotationSpeed自转
        /// </summary>
        Random
    }
}
