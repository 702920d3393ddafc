using System;
using System.Collections.Generic;
using ZendaRa.StrategyGameKit;

/// <summary>
/// A spell in the lineup editor.
/// </summary>
public class FightCharacterSelectSkillItem : FightSelectItem
{
    private string skillId;

    public string SkillId
    {
        get { return skillId; }
    }

    public void InitMagic(string skillId, FightCharacterSelectItemStatus status, Action<FightCharacterSelectSkillItem> onClick)
    {
        this.skillId = skillId;
        // The icon is picked by the spell's position in the attack table
        List<AttackData> attackDataList = StrategyGameData.Instance.attackDataConfig.attackDataList;
        int index = attackDataList.FindIndex(a => a.id == skillId);
        Init(WiardGameData.Instance.UISpriteArray.skillIcons[index], status, delegate { onClick(this); });
    }
}
