using System;
using System.Collections.Generic;

[Serializable]
public class DropPackageData
{
    public string id;
    /// <summary>
    /// Every item in the list rolls its own chance.
    /// </summary>
    public List<DropItem> dropItemList;
}
