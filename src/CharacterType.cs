/// <summary>
/// 角色类型
/// </summary>
public enum CharacterType
{
    None,
    /// <summary>
    /// 地面单位
    /// </summary>
    Ground,
    /// <summary>
    /// 空中单位
    /// </summary>
    Sky,
    /// <summary>
    /// 建筑(不可移动单位)
    /// </summary>
    Building,
    /// <summary>
    /// 基地
    /// </summary>
    Base,
    /// <summary>
    /// 法术单位
    /// </summary>
    Magic
}
