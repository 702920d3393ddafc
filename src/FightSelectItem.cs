using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// What a troop and a spell in the lineup editor share, pooled: a grid item (locked, selected or
/// not) or its copy in the lineup row (candidate). Its parts are bg/icon, bg/lock and bg/select; a
/// click hands the item back to the editor, which decides by Status.
/// </summary>
public class FightSelectItem : MonoBehaviour
{
    public enum FightCharacterSelectItemStatus
    {
        Locked,
        Candidate,
        Selected,
        UnSelected
    }

    private FightCharacterSelectItemStatus status;

    public FightCharacterSelectItemStatus Status
    {
        get { return status; }
    }

    protected void Init(Sprite icon, FightCharacterSelectItemStatus status, Action onClick)
    {
        // A copy taken back from the lineup row comes with lock and select shrunk to nothing
        Transform bg = transform.GetChild(0);
        bg.Find("lock").localScale = Vector3.one;
        bg.Find("select").localScale = Vector3.one;
        bg.Find("icon").GetComponent<Image>().sprite = icon;

        Button button = GetComponent<Button>();
        button.onClick.RemoveAllListeners();
        button.onClick.AddListener(delegate { onClick(); });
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
