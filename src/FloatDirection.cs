/// <summary>
/// 飘字方向
/// </summary>
public enum FloatDirection
{
    LEFT,
    RIGHT,
    UP,
}
