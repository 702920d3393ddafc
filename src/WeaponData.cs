using System;
using ZendaRa;

/// <summary>
/// 武器数据
/// </summary>
[Serializable]
public class WeaponData : ZendaRaObject
{
    public string Id;
    /// <summary>
    /// 主角攻击力
    /// </summary>
    public float Attack;
    /// <summary>
    /// 法力回复速度, energy per second in a fight
    /// </summary>
    public float MpRecoverSpeed;
    /// <summary>
    /// 主角武器皮肤名
    /// </summary>
    public string WeaponSpriteName;
}
