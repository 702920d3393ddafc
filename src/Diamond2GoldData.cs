using System;

/// <summary>
/// 钞票转换数据类
/// </summary>
[Serializable]
public class Diamond2GoldData
{
    public string id;               // ID
    /// <summary>
    /// Draw chance; the gold awarded is chosen between goldRandomMin and goldRandomMax.
    /// </summary>
    public float chance;            // 概率
    public int goldRandomMin;       // 最小值
    public int goldRandomMax;       // 最大值
    public string goldImageName;    // 图片名称
}
