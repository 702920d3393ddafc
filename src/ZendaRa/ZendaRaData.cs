/*
 * A ScriptableObject table of in-app products; its Init registers the object as Instance and
 * indexes the list by product id.
 */
using System.Collections.Generic;
using System.Linq;

namespace ZendaRa
{
    /// <summary>
    /// 内购商品表：充值表的每一档和首充礼包，按商品 id 取
    /// </summary>
    public class ZendaRaData : XJScriptableObject
    {
        public static ZendaRaData Instance;

        public List<IapProduct> iapProductDataList;

        public Dictionary<string, IapProduct> iapProductDataDictionary;

        public override void Init()
        {
            base.Init();
            Instance = this;
            // ToDictionary throws on a duplicate id or a null list.
            iapProductDataDictionary = iapProductDataList.ToDictionary(product => product.id, product => product);
        }
    }
}
