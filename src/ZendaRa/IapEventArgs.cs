/*
 * Carries a purchase outcome: whether it succeeded and which product id it was for. Both public
 * fields are set by the constructor.
 */
using System;

namespace ZendaRa
{
    /// <summary>
    /// 内购结果，随 XJEventType.IAP_EVENT 发出
    /// </summary>
    public class IapEventArgs : EventArgs
    {
        public bool Success;
        public string iapProductId;

        public IapEventArgs(bool success, string iapProductId)
        {
            Success = success;
            this.iapProductId = iapProductId;
        }
    }
}
