namespace ZendaRa.StrategyGameKit
{
    /// <summary>
    /// 角色状态; each movement claims one of them, and the state picks the movement that runs.
    /// </summary>
    public enum CharacterState
    {
        Default,
        /// <summary>
        /// 行走
        /// </summary>
        GROUND,
        /// <summary>
        /// 战斗待机
        /// </summary>
        IDLE_FIGHT,
        /// <summary>
        /// 非战斗待机
        /// </summary>
        IDLE_FREE,
        /// <summary>
        /// 闪避
        /// </summary>
        DODGE,
        /// <summary>
        /// 起身
        /// </summary>
        STAND_UP,
        /// <summary>
        /// 受击
        /// </summary>
        DAMAGE,
        /// <summary>
        /// 死亡
        /// </summary>
        DEAD,
        /// <summary>
        /// 击飞
        /// </summary>
        BEAT_UP,
        /// <summary>
        /// 眩晕
        /// </summary>
        BUFF_DIZZY,
        /// <summary>
        /// 冰冻
        /// </summary>
        BUFF_FROZEN
    }
}
