using UnityEngine;

namespace ZendaRa
{
    /// <summary>
    /// 内购按钮：记住要买的商品（购买流程随商店一起接入）
    /// </summary>
    public class ButtonIap : MonoBehaviour
    {
        public IapProduct iapProduct;

        public void Init(IapProduct iapProduct)
        {
            this.iapProduct = iapProduct;
        }
    }
}
