using System.Collections.Generic;
using ZendaRa.StrategyGameKit;

namespace ZendaRa
{
    /// <summary>
    /// 内购商品表：充值表的每一档和首充礼包，按商品 id 取
    /// </summary>
    public class ZendaRaData : Singleton<ZendaRaData>
    {
        public Dictionary<string, IapProduct> iapProductDataDictionary = new Dictionary<string, IapProduct>();

        public ZendaRaData()
        {
            foreach (RechargeData rechargeData in StrategyGameData.Instance.rechargeDataConfig.rechargeDataList)
            {
                iapProductDataDictionary[rechargeData.rechargeId] = new IapProduct(rechargeData.rechargeId);
            }
            foreach (string id in StrategyGameData.Instance.firstPurchaseDataConfig.FirstPurchaseDataDictionary.Keys)
            {
                iapProductDataDictionary[id] = new IapProduct(id);
            }
        }
    }
}
