using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using ZendaRa;
using ZendaRa.StrategyGameKit;

/// <summary>
/// The hero's weapon and the tower's equipment. Weapons are owned from the first of the table on:
/// an owned one is chosen from the list, and the next one is bought. The equipment is upgraded to
/// its next level. The home menu dresses the hero and the tower again when this screen closes.
/// </summary>
public class PlayerInformationView : BaseView
{
    /// <summary>
    /// PlayerPrefs key: how many weapons of the table, from the first on, are owned
    /// </summary>
    private const string UnlockWeaponCountKey = "UnlockWeaponCount";

    private Text weaponText;
    private Text equipText;
    private Transform weaponList;
    private Button closeBtn;

    public override void InitOnce()
    {
        weaponText = transform.Find("bg/weapon/Text").GetComponent<Text>();
        equipText = transform.Find("bg/equip/Text").GetComponent<Text>();
        weaponList = transform.Find("bg/weapon/list");
        closeBtn = transform.Find("bg/Button_close").GetComponent<Button>();
        closeBtn.onClick.AddListener(delegate { AudioManager.Instance.PlayTone("UI_Click"); Singleton<ContextManager>.Instance.Pop(); });

        // One list entry per weapon, copied from the hidden item and named by the weapon's Id
        GameObject weaponItem = transform.Find("bg/weapon/item").gameObject;
        List<WeaponData> weaponDataList = StrategyGameData.Instance.weaponConfig.weaponDataList;
        for (int i = 0; i < weaponDataList.Count; i++)
        {
            WeaponData weaponData = weaponDataList[i];
            GameObject item = Instantiate(weaponItem, weaponList);
            item.name = weaponData.Id;
            item.SetActive(true);
            item.transform.Find("Text").GetComponent<Text>().text = LTLocalization.GetText("Attack") + " " + weaponData.Attack;
            item.GetComponent<Button>().onClick.AddListener(delegate { ChooseWeapon(weaponData.Id); });
        }
    }

    public override void OnEnter(BaseContext context)
    {
        base.OnEnter(context);
        Refresh();
    }

    private void Refresh()
    {
        StrategyGameProfile profile = StrategyGameData.Instance.profile;
        List<WeaponData> weaponDataList = StrategyGameData.Instance.weaponConfig.weaponDataList;
        Dictionary<string, EquipData> equipDataDictionary = StrategyGameData.Instance.equipConfig.equipDataDictionary;

        WeaponData weaponData = StrategyGameData.Instance.weaponConfig.weaponDataDictionary[profile.WeaponId];
        weaponText.text = LTLocalization.GetText("Attack") + " " + weaponData.Attack;
        int unlockCount = PlayerPrefs.GetInt(UnlockWeaponCountKey, 1);
        for (int i = 0; i < weaponDataList.Count; i++)
        {
            weaponList.Find(weaponDataList[i].Id).GetComponent<Button>().interactable = i < unlockCount;
        }
        // With every weapon owned, the buttons show the full level.
        bool allOwned = unlockCount >= weaponDataList.Count;
        PayButtons.Init(transform.Find("bg/weapon"), allOwned ? weaponData : weaponDataList[unlockCount], BuyWeapon, allOwned);

        EquipData equipData = equipDataDictionary[profile.EquipId];
        equipText.text = LTLocalization.GetText("Defence") + " " + equipData.defence + "  " + LTLocalization.GetText("Hp") + " " + equipData.hp;
        bool isFullLevel = equipData.nextLevelId == "-1";
        PayButtons.Init(transform.Find("bg/equip"), isFullLevel ? equipData : equipDataDictionary[equipData.nextLevelId], UpgradeEquip, isFullLevel);
    }


    private void ChooseWeapon(string weaponId)
    {
        AudioManager.Instance.PlayTone("UI_Click");
        StrategyGameData.Instance.profile.WeaponId = weaponId;
        Refresh();
    }

    /// <summary>
    /// The next weapon becomes owned and is taken at once.
    /// </summary>
    private void BuyWeapon()
    {
        int unlockCount = PlayerPrefs.GetInt(UnlockWeaponCountKey, 1);
        PlayerPrefs.SetInt(UnlockWeaponCountKey, unlockCount + 1);
        StrategyGameData.Instance.profile.WeaponId = StrategyGameData.Instance.weaponConfig.weaponDataList[unlockCount].Id;
        Refresh();
    }

    private void UpgradeEquip()
    {
        StrategyGameProfile profile = StrategyGameData.Instance.profile;
        profile.EquipId = StrategyGameData.Instance.equipConfig.equipDataDictionary[profile.EquipId].nextLevelId;
        Refresh();
    }
}
