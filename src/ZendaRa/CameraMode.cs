namespace ZendaRa
{
    /// <summary>
    /// 摄像机模式
    /// </summary>
    public enum CameraMode
    {
        /// <summary>
        /// 不移动
        /// </summary>
        None,
        /// <summary>
        /// 跟随目标点的X
        /// </summary>
        FollowTarget_Point
    }
}
