/*
 * Binds a button to a store purchase. Init sets the product, and a click plays a sound, asks
 * PluginManager to buy the product, and posts the outcome as IapEventArgs.
 */
using UnityEngine;
using UnityEngine.UI;

namespace ZendaRa
{
    /// <summary>
    /// 内购按钮：点击时向商店购买绑定的商品，结果以 XJEventType.IAP_EVENT 发出
    /// </summary>
    public class ButtonIap : MonoBehaviour
    {
        private IapProduct iapProduct;

        void Awake()
        {
            GetComponent<Button>().onClick.AddListener(OnClick);
        }

        public void Init(IapProduct iapProduct)
        {
            this.iapProduct = iapProduct;
        }

        void OnClick()
        {
            AudioManager.Instance.PlayTone("UI_Click");
            // The id is read before the call, so the callback reports the product that was clicked
            // even if Init rebinds the button while the purchase is pending.
            string productId = iapProduct.id;
            PluginManager.Instance.BuyProduct(productId, delegate (bool success)
            {
                XJEventManager.Instance.PostNotification(XJEventType.IAP_EVENT, this, new IapEventArgs(success, productId));
            });
        }
    }
}
