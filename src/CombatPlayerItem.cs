/*
 * Runs one fighter slot in the combat UI. Init looks up the fighter's data, icon and cooldown. A
 * radial mask then drains over that cooldown while a coroutine counts the whole seconds down in a
 * text. When the mask empties, Update refills it and restarts the countdown, so the cycle repeats
 * while the item is active. Update reads the mask and the full cooldown that Init sets.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using ZendaRa.StrategyGameKit;

public class CombatPlayerItem : MonoBehaviour
{
    private Button combatPlayerBtn;
    private Image playerIcon;
    private int index;
    private CharacterData characterData;
    private List<string> fightCandidateList;
    private List<CharacterData> characterDataList;

    private Image iconMask;
    private float skillCoolTime;
    private float fullSkillCoolTime;
    private Text SkillCoolTimeText;
    /// <summary>
    /// Starts true, so the first frames only drain the mask. It flips to false when the mask
    /// empties, and the next Update then refills the mask and restarts the countdown.
    /// </summary>
    private bool isSkillCooling = true;
    private void OnEnable()
    {
        ZendaRa.Singleton<ZendaRa.XJEventManager>.Instance.AddListener(ZendaRa.XJEventType.CHARACTER_BORN, OnCharacterBorn);
    }

    private void OnDisable()
    {
        ZendaRa.Singleton<ZendaRa.XJEventManager>.Instance.RemoveListener(ZendaRa.XJEventType.CHARACTER_BORN, OnCharacterBorn);
    }

    void OnCharacterBorn(object sender, System.EventArgs e)
    {
    }

    private void Update()
    {
        if (!isSkillCooling)
        {
            iconMask.fillAmount = 1;
            isSkillCooling = true;
            // Stopping first keeps a single countdown running, since starting by name again would
            // add a second one.
            StopCoroutine("CoolDownTime");
            skillCoolTime = fullSkillCoolTime;
            StartCoroutine("CoolDownTime");
        }

        if (isSkillCooling)
        {
            // Drains the full mask in fullSkillCoolTime seconds, e.g. a 5 s CD removes 0.2 per
            // second; a zero CD divides by zero.
            iconMask.fillAmount -= 1 / fullSkillCoolTime * Time.deltaTime;
            if (iconMask.fillAmount <= 0.01f)
            {
                iconMask.fillAmount = 0;
                isSkillCooling = false;
            }
        }
    }

    IEnumerator CoolDownTime()
    {
        // Shows the integer part before each one-second wait. A 5 s cooldown displays 5, 4, 3, 2,
        // 1, 0 and ends once the value falls to -1, leaving 0 on screen.
        while (skillCoolTime >= 0)
        {
            SkillCoolTimeText.text = (int) skillCoolTime + string.Empty;
            yield return Yielders.GetWaitForSeconds(1);
            skillCoolTime--;
        }
    }

    public void Init(int index)
    {
        SkillCoolTimeText = transform.Find("Text").GetComponent<Text>();
        playerIcon = transform.Find("icon").GetComponent<Image>();
        iconMask = transform.Find("mask").GetComponent<Image>();
        characterDataList = StrategyGameData.Instance.characterDataConfig.characterDataList;
        fightCandidateList = FightView.Instance.fightCandidateList;
        characterData = StrategyGameData.Instance.characterDataConfig.characterDataDictionary[fightCandidateList[index]];
        // The sprite is chosen by position: the i-th sprite belongs to the i-th entry of
        // characterDataList, so both lists must stay in the same order. If no entry matches, the
        // icon and cooldown stay unset.
        for (int i = 0; i < characterDataList.Count; i++)
        {
            if (characterDataList[i].Id == fightCandidateList[index])
            {
                playerIcon.sprite = WiardGameData.Instance.UISpriteArray.playerSprites[i];
                skillCoolTime = characterDataList[i].CDTime;
                fullSkillCoolTime = skillCoolTime;
            }
        }
        StartCoroutine("CoolDownTime");
        OnEnergyChanged(null, null);
    }

    private void OnEnergyChanged(object sender, System.EventArgs args)
    {
    }

    private void OnClick()
    {
    }
}
