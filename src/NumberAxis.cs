/// <summary>
/// 数轴，用于查找数值所在的区间
/// </summary>
public class NumberAxis
{
    public float[] NumberArray { get; set; }

    public NumberAxis() { }

    public NumberAxis(float[] NumberArray)
    {
        this.NumberArray = NumberArray;
    }

    /// <summary>
    /// 获取数值所在区间的索引，找不到时返回-1
    /// </summary>
    /// <param name="Number"></param>
    /// <returns></returns>
    public int GetBlockIndex(float Number)
    {
        // The bounds must be ascending. The result is the index of the last bound not above
        // Number. With [0, 10, 20]: 15 gives 1, 10 gives 1, -1 gives -1 and 25 gives -1.
        for (int i = 0; i < NumberArray.Length; i++)
        {
            if (NumberArray[i] > Number)
            {
                return i - 1;
            }
        }
        return -1;
    }
}
