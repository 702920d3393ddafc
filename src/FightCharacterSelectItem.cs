using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using ZendaRa.StrategyGameKit;

/// <summary>
/// A troop in the lineup editor, pooled: a grid item (locked, selected or not) or its copy in the
/// lineup row (candidate). Its parts are bg/icon, bg/lock and bg/select; a click hands the item
/// back to the editor, which decides by Status.
/// </summary>
public class FightCharacterSelectItem : MonoBehaviour
{
    public enum FightCharacterSelectItemStatus
    {
        Locked,
        Candidate,
        Selected,
        UnSelected
    }

    private FightCharacterSelectItemStatus status;
    private string characterId;
    private Action<FightCharacterSelectItem> onClick;

    public FightCharacterSelectItemStatus Status
    {
        get { return status; }
    }

    public string CharacterId
    {
        get { return characterId; }
    }

    public void Init(string characterId, FightCharacterSelectItemStatus status, Action<FightCharacterSelectItem> onClick)
    {
        this.characterId = characterId;
        this.onClick = onClick;
        // A copy taken back from the lineup row comes with lock and select shrunk to nothing
        Transform bg = transform.GetChild(0);
        bg.Find("lock").localScale = Vector3.one;
        bg.Find("select").localScale = Vector3.one;

        // The icon is picked by the troop's position in the character table
        List<CharacterData> characterDataList = StrategyGameData.Instance.characterDataConfig.characterDataList;
        for (int i = 0; i < characterDataList.Count; i++)
        {
            if (characterDataList[i].Id == characterId)
            {
                bg.Find("icon").GetComponent<Image>().sprite = WiardGameData.Instance.UISpriteArray.playerSprites[i];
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
