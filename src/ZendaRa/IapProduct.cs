/*
 * A single store product, serializable so its id can be set in Unity data.
 */
using System;

namespace ZendaRa
{
    /// <summary>
    /// 商店里的一个内购商品
    /// </summary>
    [Serializable]
    public class IapProduct
    {
        public string id;
    }
}
