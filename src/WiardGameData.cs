using UnityEngine;
using ZendaRa;

/// <summary>
/// 界面美术资源表（Resources/Data/WiardGameData）
/// </summary>
public class WiardGameData : XJScriptableObject
{
    /// <summary>
    /// Init 之后才有值
    /// </summary>
    public static WiardGameData Instance;

    public UISpriteArray UISpriteArray;

    public override void Init()
    {
        base.Init();
        Instance = this;
    }
}
