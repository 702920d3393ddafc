using System;
using UnityEngine;

/// <summary>
/// 界面用到的图片组；角色图按角色表顺序，技能图按技能表顺序
/// </summary>
[Serializable]
public class UISpriteArray
{
    /// <summary>
    /// 战斗中兵种按钮的图标
    /// </summary>
    public Sprite[] playerSprites;

    /// <summary>
    /// 关卡信息里敌人的头像
    /// </summary>
    public Sprite[] playerIconSprites;

    /// <summary>
    /// 技能按钮的图标
    /// </summary>
    public Sprite[] skillIcons;

    /// <summary>
    /// 主城防御塔的图，名字与装备表的 equipSpriteName 对应
    /// </summary>
    public Sprite[] EquipSprites;

    /// <summary>
    /// 通用按钮图：0 满级按钮，2 已领取的看广告按钮
    /// </summary>
    public Sprite[] mySprites;

    /// <summary>
    /// 留在地上的投掷物（10111、10411）的图：0、1 落地后，2、3 飞行中
    /// </summary>
    public Sprite[] halfWeaponSprites;

    /// <summary>
    /// 血条：0、1 敌方，2、3 我方
    /// </summary>
    public Sprite[] bloodSprites;
}
