/// <summary>
/// 向量的坐标轴，供 OverturnAxis、Abs 等扩展方法选择分量
/// </summary>
public enum Axis
{
    X,
    Y
}
