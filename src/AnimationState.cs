/// <summary>
/// 动画状态; each name is the Spine clip a movement or an attack plays.
/// </summary>
public enum AnimationState
{
    NONE,
    IDLE0,
    MOBILE0,
    MOBILE1,
    BACK,
    STOP,
    FLY0,
    FLY1,
    FLY2,
    FLY3,
    /// <summary>
    /// 攻击动画, used by the attack table
    /// </summary>
    ATTACK0,
    ATTACK1,
    /// <summary>
    /// Clips of the movements that keep the base animation state (damage, death, stand up).
    /// </summary>
    DAMAGE,
    DEAD,
    STANDUP
}
