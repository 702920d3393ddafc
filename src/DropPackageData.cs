using System;
using System.Collections.Generic;

[Serializable]
public class DropPackageData
{
    public string id;
    /// <summary>
    /// One roll picks at most one item: each chance in turn is taken from it until it falls inside one.
    /// </summary>
    public List<DropItem> dropItemList;
}
