using System;

//物品购买价格数据
[Serializable]
public class ObjectPriceData
{
    public string id;               //物品ID
    public int value;               //物品购买所需钻石数
    public string description;      //描述
}
