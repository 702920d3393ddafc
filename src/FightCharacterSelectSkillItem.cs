using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using ZendaRa.StrategyGameKit;

/// <summary>
/// A spell in the lineup editor, pooled: a grid item (locked, selected or not) or its copy in the
/// lineup row (candidate). Its parts are bg/icon, bg/lock and bg/select; a click hands the item
/// back to the editor, which decides by Status.
/// </summary>
public class FightCharacterSelectSkillItem : MonoBehaviour
{
    public enum FightCharacterSelectItemStatus
    {
        Locked,
        Candidate,
        Selected,
        UnSelected
    }

    private FightCharacterSelectItemStatus status;
    private string skillId;
    private Action<FightCharacterSelectSkillItem> onClick;

    public FightCharacterSelectItemStatus Status
    {
        get { return status; }
    }

    public string SkillId
    {
        get { return skillId; }
    }

    public void InitMagic(string skillId, FightCharacterSelectItemStatus status, Action<FightCharacterSelectSkillItem> onClick)
    {
        this.skillId = skillId;
        this.onClick = onClick;
        // A copy taken back from the lineup row comes with lock and select shrunk to nothing
        Transform bg = transform.GetChild(0);
        bg.Find("lock").localScale = Vector3.one;
        bg.Find("select").localScale = Vector3.one;

        // The icon is picked by the spell's position in the attack table
        List<AttackData> attackDataList = StrategyGameData.Instance.attackDataConfig.attackDataList;
        for (int i = 0; i < attackDataList.Count; i++)
        {
            if (attackDataList[i].id == skillId)
            {
                bg.Find("icon").GetComponent<Image>().sprite = WiardGameData.Instance.UISpriteArray.skillIcons[i];
            }
        }

        Button button = GetComponent<Button>();
        button.onClick.RemoveAllListeners();
        button.onClick.AddListener(delegate { this.onClick(this); });
        RefreshStatus(status);
    }

    /// <summary>
    /// Locked greys the button out, Selected shows the tick
    /// </summary>
    public void RefreshStatus(FightCharacterSelectItemStatus status)
    {
        this.status = status;
        Transform bg = transform.GetChild(0);
        bg.Find("lock").gameObject.SetActive(status == FightCharacterSelectItemStatus.Locked);
        bg.Find("select").gameObject.SetActive(status == FightCharacterSelectItemStatus.Selected);
        GetComponent<Button>().interactable = status != FightCharacterSelectItemStatus.Locked;
    }
}
