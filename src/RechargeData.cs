using System;

/// <summary>
/// 充值数据
/// </summary>
[Serializable]
public class RechargeData
{
    public string id;
    /// <summary>
    /// 获得钻石数
    /// </summary>
    public int diamondCount;
    /// <summary>
    /// 内购商品ID
    /// </summary>
    public string rechargeId;
}
