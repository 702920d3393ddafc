using System;

/// <summary>
/// 首充后配置
/// </summary>
[Serializable]
public class FirstPurchaseData
{
    /// <summary>
    /// Rewards granted the first time this purchase ID is bought.
    /// </summary>
    public string id;   //IAP ID
    public int gold;    //赠送金币
    public int diamond; //赠送符石
}
