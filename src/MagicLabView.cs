using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using ZendaRa;
using ZendaRa.StrategyGameKit;

/// <summary>
/// The magic lab: every spell with its level and a price. A locked spell is unlocked for the
/// spell's own price; an unlocked one is raised a level for the price of that level's
/// SkillLevelData row, whose damage rate the fight then uses.
/// </summary>
public class MagicLabView : BaseView
{
    private Button closeBtn;

    public override void InitOnce()
    {
        closeBtn = transform.Find("bg/Button_close").GetComponent<Button>();
        closeBtn.onClick.AddListener(delegate { AudioManager.Instance.PlayTone("UI_Click"); Singleton<ContextManager>.Instance.Pop(); });

        // The last 28 attacks are the troops' own, as in the lineup screen; the rest are spells.
        List<AttackData> attackDataList = StrategyGameData.Instance.attackDataConfig.attackDataList;
        List<AttackData> spellList = new List<AttackData>();
        for (int i = 0; i < attackDataList.Count - 28; i++)
        {
            spellList.Add(attackDataList[i]);
        }
        spellList.Sort((x, y) => x.sortId.CompareTo(y.sortId));

        // One list entry per spell, copied from the hidden item and named by the spell's id
        GameObject spellItem = transform.Find("bg/item").gameObject;
        Transform list = transform.Find("bg/list");
        for (int i = 0; i < spellList.Count; i++)
        {
            GameObject item = Instantiate(spellItem, list);
            item.name = spellList[i].id;
            item.SetActive(true);
            item.transform.Find("name").GetComponent<Text>().text = spellList[i].name;
            Refresh(item.transform, spellList[i]);
        }
    }

    private void Refresh(Transform item, AttackData data)
    {
        Text levelText = item.Find("level").GetComponent<Text>();
        if (!data.Unlock)
        {
            levelText.text = LTLocalization.GetText("Locked");
            PayButtons.Init(item, data, delegate { data.Unlock = true; Refresh(item, data); }, false);
            return;
        }

        levelText.text = LTLocalization.GetText("Level") + " " + (data.Level + 1);
        // Level n is shown as n + 1 and, from Level 1 on, the fight reads the row of the spell and
        // n + 1 in two digits; no row for the next level means full level.
        SkillLevelData next;
        StrategyGameData.Instance.skillLevelConfig.SkillLevelDataDictionary.TryGetValue(data.skillLevelId + (data.Level + 2).ToString("D2"), out next);
        PayButtons.Init(item, next != null ? (ZendaRaObject)next : data, delegate { data.Level++; Refresh(item, data); }, next == null);
    }
}
