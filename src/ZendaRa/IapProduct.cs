namespace ZendaRa
{
    /// <summary>
    /// 商店里的一个内购商品
    /// </summary>
    public class IapProduct
    {
        public string id;

        public IapProduct(string id)
        {
            this.id = id;
        }
    }
}
