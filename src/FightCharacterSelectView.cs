/*
 * Lets the player pick which army units and which spells go into battle, using two scrolling lists
 * of every unit or spell and two lineup rows that show the current picks. InitOnce sets up the UI
 * and builds the lists from the character and attack configs. It then builds lineup copies from
 * the stored candidate lists and lays them onto the slot anchors. Every list entry and lineup copy
 * reports clicks to one handler per kind, which checks the item's status to select, deselect or
 * refuse, keeping candidateItemList and candidateMagicItemList in lineup order. Only the confirm
 * button writes these lists into fightCandidateConfig; closing or pausing writes back the lists
 * read at start. The number of picks allowed comes from a PlayerPrefs value seeded from the
 * embattle unlock config.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using ZendaRa;
using ZendaRa.StrategyGameKit;
using Debug = UnityEngine.Debug;

public class FightCharacterSelectView : BaseView
{
    /// <summary>
    /// Anchor transforms for the unit lineup; the i-th selected unit is moved to the position of
    /// entry i, so this list needs at least as many entries as the lineup can hold.
    /// </summary>
    public List<Transform> itemSlotList;
    /// <summary>
    /// Maps each unit Id to its entry in the scrolling list, so a click on a lineup copy can find
    /// and reset the matching list entry.
    /// </summary>
    private Dictionary<string, FightCharacterSelectItem> selectItemDictionary;
    /// <summary>
    /// Lineup copies of the selected units, in slot order; ConfirmButton saves their ids in this
    /// order.
    /// </summary>
    private List<FightCharacterSelectItem> candidateItemList;

    /// <summary>
    /// Anchor transforms for the spell lineup, used the same way as itemSlotList.
    /// </summary>
    public List<Transform> magicItemSlotList;
    /// <summary>
    /// Maps each spell id to its spell list entry, used the same way as selectItemDictionary.
    /// </summary>
    private Dictionary<string, FightCharacterSelectSkillItem> selectMagicItemDictionary;
    /// <summary>
    /// Lineup copies of the selected spells, in slot order.
    /// </summary>
    private List<FightCharacterSelectSkillItem> candidateMagicItemList;
    

    /// <summary>
    /// Pool key for unit items; list entries and lineup copies share this prefab and differ only by
    /// the status given to Init.
    /// </summary>
    private string prefabPath = "View/Common/fight_candidate_item";
    private string magicPrefabPath = "View/Common/fight_skillCandidate_item";
    private Text unlockArmyText;
    private Text combatText;
    private Text unlockMagicText;
    private Text combatMagicText;
    private Text makeSure;
    private Text titleText;
    private GameObject titleImg;

    private Button confirm;
    private Button close;
    // 已解锁的兵团（可选择）列表
    private Transform UnlockArmyPanel;
    // 当前上阵的兵团（已选择）列表
    private Transform CombatlineUpPanel;

    private Transform UnlockMagicPanel;
    // 当前上阵的法术（已选择）列表
    private Transform CombatMagiclineUpPanel;

    /// <summary>
    /// Unit and spell id lists read from fightCandidateConfig in InitOnce; closing or pausing
    /// writes each back when it is non-empty.
    /// </summary>
    private List<string> currentList;
    private List<string> currentMagicList;
    /// <summary>
    /// Units in display order, unlocked first and then locked, each group sorted by Id, with the
    /// two groups also kept apart.
    /// </summary>
    private List<CharacterData> itemList;
    private List<CharacterData> itemUnlockList;
    private List<CharacterData> itemLockList;

    /// <summary>
    /// Spells in display order, unlocked first and then locked, each group sorted by sortId.
    /// </summary>
    private List<AttackData> magicItemList;
    private List<AttackData> magicItemUnlockList;
    private List<AttackData> magicItemLockList;
    
    /// <summary>
    /// Limit on how many units may be in the lineup, read from or seeded into PlayerPrefs under
    /// pKey in GetElement; with 3 stored, a fourth pick is refused.
    /// </summary>
    private int currentCombatCharacterSlotId;
    /// <summary>
    /// Limit on how many spells may be in the lineup, kept under mKey in the same way.
    /// </summary>
    private int currentCombatMagicSlotId;
    private string pKey = "CurrentCombatCharacterSlotId";
    private string mKey = "CurrentCombatMagicSlotId";

    /// <summary>
    /// Order matters: GetElement must run first so the panels and pick limits exist, the list
    /// groups must be built before any click, and the candidate groups must exist before the
    /// Refresh calls move them onto the lineup anchors.
    /// </summary>
    public override void InitOnce()
    {
        base.InitOnce();

        GetElement();
        this.selectItemDictionary = new Dictionary<string, FightCharacterSelectItem>(17);
        this.candidateItemList = new List<FightCharacterSelectItem>(6);
        // Kept as read now, so close and pause can write these lists back.
        currentList = StrategyGameData.Instance.fightCandidateConfig.FightCandidateList;

        this.selectMagicItemDictionary = new Dictionary<string, FightCharacterSelectSkillItem>(17);
        this.candidateMagicItemList = new List<FightCharacterSelectSkillItem>(4);
        this.currentMagicList = StrategyGameData.Instance.fightCandidateConfig.FightMagiCandidateList;

        CreateSelectGroup();
        CreateMagicSelectGroup();
        CreateCandidateGround();
        CreateMagicCandidateGround();

        RefreshCandidateItemShow();
        RefreshMagicCandidateItemShow();
    }

    public override void OnEnter(BaseContext context)
    {
        base.OnEnter(context);
        gameObject.SetActive(true);
    }

    public override void OnExit(BaseContext context)
    {
        base.OnExit(context);
        // The view object is destroyed rather than hidden when this context exits.
        Destroy(gameObject);
    }

    public override void OnPause(BaseContext context)
    {
        base.OnPause(context);
        // Pausing also destroys the view, then writes the lists read at InitOnce back when they
        // are non-empty; the on-screen picks are not saved here, only ConfirmButton saves them.
        Destroy(gameObject);
        if (currentList.Count > 0)
        {
            StrategyGameData.Instance.fightCandidateConfig.FightCandidateList = currentList;
        }
        if (currentMagicList.Count > 0)
        {
            StrategyGameData.Instance.fightCandidateConfig.FightMagiCandidateList = currentMagicList;
        }
    }

    public override void OnResume(BaseContext context)
    {
        base.OnResume(context);
        // Creates a UIMask on this transform using the inherited maskColor and touchMaskToClose
        // settings before showing the view again.
        UIMask.Create(maskColor, this.transform, touchMaskToClose);
        gameObject.SetActive(true);
    }

    /// <summary>
    /// Looks up UI children by fixed hierarchy paths, so renaming or moving them in the prefab
    /// breaks these lookups; it also sets localized texts, seeds the pick limits and hooks up both
    /// buttons.
    /// </summary>
    private void GetElement()
    {
        close = transform.Find("bg/btn_close").GetComponent<Button>();
        UnlockArmyPanel = transform.Find("bg/scrollrect/mask/content");
        CombatlineUpPanel = transform.Find("bg/Image/CombatlineUp");
        UnlockMagicPanel = transform.Find("bg/skillscrollrect/mask/content");
        CombatMagiclineUpPanel = transform.Find("bg/skillbg/CombatlineUp");
        confirm = transform.Find("bg/Button").GetComponent<Button>();
        unlockArmyText = transform.Find("bg/Text (1)").GetComponent<Text>();
        combatText = transform.Find("bg/Image/Text").GetComponent<Text>();
        unlockMagicText = transform.Find("bg/Text (2)").GetComponent<Text>();
        combatMagicText = transform.Find("bg/skillbg/Text").GetComponent<Text>();
        makeSure = transform.Find("bg/Button/Text").GetComponent<Text>();

        titleText = transform.Find("bg/title/title").GetComponent<Text>();
        titleImg = transform.Find("bg/title/Image").gameObject;

        // Chinese shows the text title and English shows the image title; any other language
        // leaves both as set in the prefab.
        switch (LTLocalization.LanguageType)
        {
            case LanguageType.CN:
                {
                    titleText.gameObject.SetActive(true);
                    titleImg.SetActive(false);
                }
                break;
            case LanguageType.EN:
                {
                    titleText.gameObject.SetActive(false);
                    titleImg.SetActive(true);
                }
                break;
        }

        titleText.text = LTLocalization.GetText("3");
        unlockArmyText.text = LTLocalization.GetText("1016");
        combatText.text = LTLocalization.GetText("1017");
        makeSure.text = LTLocalization.GetText("1018");

        List<EmbattleUnlockSlotData> embattleCharacterDataList = StrategyGameData.Instance.embattleUnlockConfig.EmbattleUnlockDataList;
        List<EmbattleUnlockMagicSlotData> embattleUnlockMagicDataList = StrategyGameData.Instance.embattleUnlockConfig.EmbattleUnlockMagicDataList;


        // On first use the limit is the index of the first unlock entry whose initOwn is not -1,
        // and that index is saved; if entries 0 and 1 hold -1 and entry 2 does not, the limit
        // becomes 2. If no entry qualifies, nothing is saved and the limit stays 0, so every unit
        // pick is refused.
        if (PlayerPrefs.HasKey(pKey))
        {
            currentCombatCharacterSlotId = PlayerPrefs.GetInt(pKey);
        }
        else
        {
            for (int i = 0; i < embattleCharacterDataList.Count; i++)
            {
                if (embattleCharacterDataList[i].initOwn != -1)
                {
                    PlayerPrefs.SetInt(pKey, i);
                    currentCombatCharacterSlotId = i;
                    break;
                }
            }
        }

        // Gives each unit lineup anchor its kind and its index.
        for (int i = 0; i < itemSlotList.Count; i++)
        {
            itemSlotList[i].GetComponent<FightCharacterSelectSlot>().Initialize(FightCombatSlotType.Character, i);
        }

        // The spell limit is seeded the same way from the magic unlock list.
        if (PlayerPrefs.HasKey(mKey))
        {
            currentCombatMagicSlotId = PlayerPrefs.GetInt(mKey);
        }
        else
        {
            for (int i = 0; i < embattleUnlockMagicDataList.Count; i++)
            {
                if (embattleUnlockMagicDataList[i].initOwn != -1)
                {
                    PlayerPrefs.SetInt(mKey, i);
                    currentCombatMagicSlotId = i;
                    break;
                }
            }
        }

        
        for (int i = 0; i < magicItemSlotList.Count;i++)
        {
            magicItemSlotList[i].GetComponent<FightCharacterSelectSlot>().Initialize(FightCombatSlotType.Magic, i);
        }



        // Listeners are removed first so a second tap before the pop cannot confirm and pop again;
        // ConfirmButton runs before Pop so the config already holds the new lineup when the view
        // leaves.
        confirm.onClick.AddListener(() =>
        {
            confirm.onClick.RemoveAllListeners();
            AudioManager.Instance.PlayTone("UI_Click");
            ConfirmButton();
            Singleton<ContextManager>.Instance.Pop();
        });

        // Closing writes back each list read in InitOnce when it is non-empty and drops the
        // on-screen picks.
        close.onClick.AddListener(() =>
        {
            AudioManager.Instance.PlayTone("UI_Click");
            
            if (currentList.Count > 0)
            {
                StrategyGameData.Instance.fightCandidateConfig.FightCandidateList = currentList;
            }
            if (currentMagicList.Count > 0)
            {
                StrategyGameData.Instance.fightCandidateConfig.FightMagiCandidateList = currentMagicList;
            }
            Singleton<ContextManager>.Instance.Pop();
        });
    }

    /// <summary>
    /// 创建选择候选兵
    /// </summary>
    private void CreateSelectGroup()
    {
        // Splits the unit config into unlocked and locked groups, then creates one pooled list
        // entry per unit with status Locked, Selected if its Id is in FightCandidateList, or
        // UnSelected.
        this.itemList = new List<CharacterData>();
        this.itemUnlockList = new List<CharacterData>();
        this.itemLockList = new List<CharacterData>();

        List<CharacterData> tempCharacterDataList = StrategyGameData.Instance.characterDataConfig.characterDataList;

        List<string> currentCharacterList = StrategyGameData.Instance.fightCandidateConfig.FightCandidateList;

        bool isSelected = false;
        // The loop bound leaves out the last three entries of characterDataList; with fewer than
        // three entries the bound is not positive and no units are listed.
        for (int i = 0; i < tempCharacterDataList.Count - 3; i++)
        {
            if (tempCharacterDataList[i].Unlock)
            {
                this.itemUnlockList.Add(tempCharacterDataList[i]);
            }
            else
            {
                this.itemLockList.Add(tempCharacterDataList[i]);
            }
        }
        // Id is a string, so the order is textual: "10" sorts before "9".
        this.itemUnlockList.Sort((x, y) => x.Id.CompareTo(y.Id));
        this.itemLockList.Sort((x, y) => x.Id.CompareTo(y.Id));

        for (int i = 0; i < this.itemUnlockList.Count; i++)
        {
            this.itemList.Add(itemUnlockList[i]);
        }
        for (int i = 0; i < itemLockList.Count; i++)
        {
            this.itemList.Add(itemLockList[i]);
        }


        for (int i = 0; i < itemList.Count; i++)
        {
            CharacterData data = itemList[i];
            isSelected = false;
            
            // Each entry is taken from the pool and parented to the scrolling content, and its
            // numbered name follows display order.
            GameObject itemObj = ResourceManager.Instance.GetObjectFromPool(prefabPath, true, 5, typeof(FightCharacterSelectItem), false);
            itemObj.transform.SetParent(UnlockArmyPanel);
            itemObj.transform.localScale = Vector3.one;
            itemObj.name = "fight_candidate_item" + i;
            FightCharacterSelectItem selectItem = itemObj.GetComponent<FightCharacterSelectItem>();

            // Dictionary.Add throws on a repeated key, so every Id in the listed part of the unit
            // config must be unique.
            selectItemDictionary.Add(data.Id, selectItem);

            // 根据兵团当前解锁状态进行UI状态更新
            if (data.Unlock)
            {
                // 根据候选列表判断当前项的选中状态
                for (int j = 0; j < currentCharacterList.Count; j++)
                {
                    if (data.Id == currentCharacterList[j])
                    {
                        isSelected = true;
                        break;
                    }
                }

                if (isSelected)
                {
                    selectItem.Init(data.Id, FightCharacterSelectItem.FightCharacterSelectItemStatus.Selected, OnItemButtonClick);
                }
                else
                {
                    selectItem.Init(data.Id, FightCharacterSelectItem.FightCharacterSelectItemStatus.UnSelected, OnItemButtonClick);
                }
            }
            else
            {
                // 若兵团目前处于禁用状态，那么在UI上表现为置灰
                selectItem.Init(data.Id, FightCharacterSelectItem.FightCharacterSelectItemStatus.Locked, OnItemButtonClick);
            }
        }
    }

    /// <summary>
    /// 创建法术选择候选兵
    /// </summary>
    private void CreateMagicSelectGroup()
    {
        // Builds the spell list the same way as CreateSelectGroup, splitting by Unlock, sorting by
        // sortId and marking entries found in FightMagiCandidateList as Selected.
        this.magicItemList = new List<AttackData>();
        this.magicItemUnlockList = new List<AttackData>();
        this.magicItemLockList = new List<AttackData>();

        List<AttackData> tempMagicItemList = StrategyGameData.Instance.attackDataConfig.attackDataList;

        List<string> currentMagicItemList = StrategyGameData.Instance.fightCandidateConfig.FightMagiCandidateList;

        bool isSelected = false;
        // The loop bound leaves out the last 28 entries of attackDataList.
        for(int i = 0; i < tempMagicItemList.Count - 28; i++)
        {
            if (tempMagicItemList[i].Unlock)
            {
                this.magicItemUnlockList.Add(tempMagicItemList[i]);
            }
            else
            {
                this.magicItemLockList.Add(tempMagicItemList[i]);
            }
        }
        this.magicItemUnlockList.Sort((x, y) => x.sortId.CompareTo(y.sortId));
        this.magicItemLockList.Sort((x, y) => x.sortId.CompareTo(y.sortId));

        for (int i = 0; i < this.magicItemUnlockList.Count; i++)
        {
            this.magicItemList.Add(magicItemUnlockList[i]);
        }
        for (int i = 0; i < magicItemLockList.Count; i++)
        {
            this.magicItemList.Add(magicItemLockList[i]);
        }


        for (int i = 0; i < magicItemList.Count; i++)
        {
            AttackData data = magicItemList[i];
            isSelected = false;

            GameObject itemObj = ResourceManager.Instance.GetObjectFromPool(magicPrefabPath, true, 5, typeof(FightCharacterSelectSkillItem), false);
            itemObj.transform.SetParent(UnlockMagicPanel);
            itemObj.transform.localScale = Vector3.one;
            itemObj.name = "fight_skillCandidate_item" + i;
            FightCharacterSelectSkillItem selectItem = itemObj.GetComponent<FightCharacterSelectSkillItem>();

            // Spell ids must be unique, because Dictionary.Add throws on a repeated key.
            selectMagicItemDictionary.Add(data.id, selectItem);

            // 根据兵团当前解锁状态进行UI状态更新
            if (data.Unlock)
            {
                // 根据候选列表判断当前项的选中状态
                for (int j = 0; j < currentMagicItemList.Count; j++)
                {
                    if (data.id == currentMagicItemList[j])
                    {
                        isSelected = true;
                        break;
                    }
                }

                if (isSelected)
                {
                    selectItem.InitMagic(data.id, FightCharacterSelectSkillItem.FightCharacterSelectItemStatus.Selected, OnMagicItemButtonClick);
                }
                else
                {
                    selectItem.InitMagic(data.id, FightCharacterSelectSkillItem.FightCharacterSelectItemStatus.UnSelected, OnMagicItemButtonClick);
                }


            }
            else
            {
                // 若兵团目前处于禁用状态，那么在UI上表现为置灰
                selectItem.InitMagic(data.id, FightCharacterSelectSkillItem.FightCharacterSelectItemStatus.Locked, OnMagicItemButtonClick);
            }
        }


        
    }
    /// <summary>
    /// 创建特色兵团
    /// </summary>
    private void CreateCandidateGround()
    {
        // Builds one lineup copy per id in the stored candidate list, in stored order; they are
        // not parented here, and RefreshCandidateItemShow moves them onto the lineup.
        List<string> candidateList = StrategyGameData.Instance.fightCandidateConfig.FightCandidateList;
        for (int i = 0; i < candidateList.Count; i++)
        {
            GameObject itemObj = ResourceManager.Instance.GetObjectFromPool(prefabPath, true, 5, typeof(FightCharacterSelectItem), false);
            FightCharacterSelectItem selectItem = itemObj.GetComponent<FightCharacterSelectItem>();
            selectItem.Init(candidateList[i], FightCharacterSelectItem.FightCharacterSelectItemStatus.Candidate, OnItemButtonClick);

            candidateItemList.Add(selectItem);
           
        }

    }
    /// <summary>
    /// 创建特色法术
    /// </summary>
    private void CreateMagicCandidateGround()
    {
        // Builds spell lineup copies the same way, from FightMagiCandidateList.
        List<string> candidateMagicList = StrategyGameData.Instance.fightCandidateConfig.FightMagiCandidateList;
        for (int i = 0; i < candidateMagicList.Count; i++)
        {
            GameObject itemObj = ResourceManager.Instance.GetObjectFromPool(magicPrefabPath, true, 5, typeof(FightCharacterSelectSkillItem), false);
            FightCharacterSelectSkillItem selectItem = itemObj.GetComponent<FightCharacterSelectSkillItem>();
            selectItem.InitMagic(candidateMagicList[i], FightCharacterSelectSkillItem.FightCharacterSelectItemStatus.Candidate, OnMagicItemButtonClick);
            candidateMagicItemList.Add(selectItem);
        }
    }

    /// <summary>
    /// 触发UI交互事件
    /// </summary>
    /// <param name="fsi"></param>
    private void OnItemButtonClick(FightCharacterSelectItem fsi)
    {
        // List entries and lineup copies share this handler, so the clicked item's status shows
        // which one was clicked and what to do.
        switch (fsi.Status)
        {
            case FightCharacterSelectItem.FightCharacterSelectItemStatus.Locked:
                // 程序暂时不会触发（Locked状态下，UI交互按钮被置灰）
                AudioManager.Instance.PlayTone("bunengdian");
                break;
            case FightCharacterSelectItem.FightCharacterSelectItemStatus.Candidate:                
                    
                    AudioManager.Instance.PlayTone("UI_Click");
                    // A Candidate is a lineup copy: the matching list entry is reset to UnSelected
                    // through the dictionary, then the copy is found by reference, returned to the
                    // pool and removed. An id with no list entry only logs an error, and its copy
                    // is still removed.
                    if (selectItemDictionary.ContainsKey(fsi.CharacterId))
                    {
                        selectItemDictionary[fsi.CharacterId].RefreshStatus(FightCharacterSelectItem.FightCharacterSelectItemStatus.UnSelected);
                    }
                    else
                    {
                        Debug.LogError("字典中不含有" + fsi.CharacterId);
                    }
                    for (int i = 0; i < candidateItemList.Count; i++)
                    {
                        if (candidateItemList[i] == fsi)
                        {
                            ResourceManager.Instance.ReturnObjectToPool(fsi.gameObject);
                            candidateItemList.RemoveAt(i);
                            break;
                        }
                    }
                    // Lays out the remaining copies again so later ones move up a slot; removing
                    // the second of three moves the third to anchor 1.
                    RefreshCandidateItemShow();

                break;
            case FightCharacterSelectItem.FightCharacterSelectItemStatus.Selected:
                AudioManager.Instance.PlayTone("UI_Click");
                fsi.RefreshStatus(FightCharacterSelectItem.FightCharacterSelectItemStatus.UnSelected);
                // A Selected list entry is set back to UnSelected, and its lineup copy is found by
                // id because the copy is a separate object.
                for (int i = 0; i < candidateItemList.Count; i++)
                {
                    if (candidateItemList[i].CharacterId == fsi.CharacterId)
                    {
                        ResourceManager.Instance.ReturnObjectToPool(candidateItemList[i].gameObject);
                        candidateItemList.RemoveAt(i);
                        break;
                    }
                }
                RefreshCandidateItemShow();

                break;
            case FightCharacterSelectItem.FightCharacterSelectItemStatus.UnSelected:
                // 计数当前选中值是否已经达到上限
                if (candidateItemList.Count >= currentCombatCharacterSlotId)
                {
                    // The lineup size is compared with currentCombatCharacterSlotId; with a limit
                    // of 2 and two picks, the click only plays this tone and nothing changes.
                    AudioManager.Instance.PlayTone("bunengdian");
                    return;
                }
                AudioManager.Instance.PlayTone("UI_Click");
                // 若没有达到选中数量的上限，则进行正常选中，在候补位置添加兵居列表，并将当前兵团的UI状态刷新为选中状态
                fsi.RefreshStatus(FightCharacterSelectItem.FightCharacterSelectItemStatus.Selected);
                // A new pooled copy with Candidate status is appended, so the new pick takes the
                // next free anchor.
                GameObject itemObj = ResourceManager.Instance.GetObjectFromPool(prefabPath, true, 5, typeof(FightCharacterSelectItem), false);
                FightCharacterSelectItem selectItem = itemObj.GetComponent<FightCharacterSelectItem>();
                selectItem.Init(fsi.CharacterId, FightCharacterSelectItem.FightCharacterSelectItemStatus.Candidate, OnItemButtonClick);
                candidateItemList.Add(selectItem);
                RefreshCandidateItemShow();

                break;

        }
    }

    private void OnMagicItemButtonClick(FightCharacterSelectSkillItem fsi)
    {
        // Works like OnItemButtonClick for spells, matching copies by SkillId and bounded by
        // currentCombatMagicSlotId.
        switch (fsi.Status)
        {
            case FightCharacterSelectSkillItem.FightCharacterSelectItemStatus.Locked:
                // 程序暂时不会触发（Locked状态下，UI交互按钮被置灰）
                AudioManager.Instance.PlayTone("bunengdian");
                break;
            case FightCharacterSelectSkillItem.FightCharacterSelectItemStatus.Candidate:

                AudioManager.Instance.PlayTone("UI_Click");
                if (selectMagicItemDictionary.ContainsKey(fsi.SkillId))
                {
                    selectMagicItemDictionary[fsi.SkillId].RefreshStatus(FightCharacterSelectSkillItem.FightCharacterSelectItemStatus.UnSelected);
                }
                else
                {
                    Debug.LogError("字典中不含有" + fsi.SkillId);
                }
                for (int i = 0; i < candidateMagicItemList.Count; i++)
                {
                    if (candidateMagicItemList[i] == fsi)
                    {
                        ResourceManager.Instance.ReturnObjectToPool(fsi.gameObject);
                        candidateMagicItemList.RemoveAt(i);
                        break;
                    }
                }
                RefreshMagicCandidateItemShow();
                break;
            case FightCharacterSelectSkillItem.FightCharacterSelectItemStatus.Selected:
                AudioManager.Instance.PlayTone("UI_Click");
                fsi.RefreshStatus(FightCharacterSelectSkillItem.FightCharacterSelectItemStatus.UnSelected);
                for (int i = 0; i < candidateMagicItemList.Count; i++)
                {
                    if (candidateMagicItemList[i].SkillId == fsi.SkillId)
                    {
                        ResourceManager.Instance.ReturnObjectToPool(candidateMagicItemList[i].gameObject);
                        candidateMagicItemList.RemoveAt(i);
                        break;
                    }
                }
                RefreshMagicCandidateItemShow();
                break;
            case FightCharacterSelectSkillItem.FightCharacterSelectItemStatus.UnSelected:
                // 计数当前选中值是否已经达到上限
                if (candidateMagicItemList.Count >= currentCombatMagicSlotId)
                {
                    // A full spell lineup refuses the pick here without changing any state.
                    AudioManager.Instance.PlayTone("bunengdian");
                    return;
                }
                AudioManager.Instance.PlayTone("UI_Click");
                // 若没有达到选中数量的上限，则进行正常选中，在候补位置添加兵居列表，并将当前兵团的UI状态刷新为选中状态
                fsi.RefreshStatus(FightCharacterSelectSkillItem.FightCharacterSelectItemStatus.Selected);
                // The new spell copy is appended, so it takes the next free spell anchor.
                GameObject itemObj = ResourceManager.Instance.GetObjectFromPool(magicPrefabPath, true, 5, typeof(FightCharacterSelectSkillItem), false);
                FightCharacterSelectSkillItem selectItem = itemObj.GetComponent<FightCharacterSelectSkillItem>();
                selectItem.InitMagic(fsi.SkillId, FightCharacterSelectSkillItem.FightCharacterSelectItemStatus.Candidate, OnMagicItemButtonClick);
                candidateMagicItemList.Add(selectItem);
                RefreshMagicCandidateItemShow();
                break;

        }
    }

    /// <summary>
    /// 刷新已选中项的UI
    /// </summary>
    private void RefreshCandidateItemShow()
    {
        // Parents each copy under the lineup panel and puts copy i at anchor i, so the copy count
        // must not exceed itemSlotList.Count; the second and third children of each copy's first
        // child are hidden by zero scale.
        for (int i = 0; i < candidateItemList.Count; i++)
        {
            candidateItemList[i].transform.SetParent(CombatlineUpPanel);
            candidateItemList[i].transform.localScale = Vector3.one;
            candidateItemList[i].transform.position = itemSlotList[i].transform.position;
            candidateItemList[i].transform.GetChild(0).GetChild(1).localScale = Vector3.zero;
            candidateItemList[i].transform.GetChild(0).GetChild(2).localScale = Vector3.zero;
        }
    }
    /// <summary>
    /// 刷新已选中项的魔法UI
    /// </summary>
    private void RefreshMagicCandidateItemShow()
    {
        // Lays out spell copies the same way against magicItemSlotList.
        for (int i = 0; i < candidateMagicItemList.Count; i++)
        {
            candidateMagicItemList[i].transform.SetParent(CombatMagiclineUpPanel);
            candidateMagicItemList[i].transform.localScale = Vector3.one;
            candidateMagicItemList[i].transform.position = magicItemSlotList[i].transform.position;
            candidateMagicItemList[i].transform.GetChild(0).GetChild(1).localScale = Vector3.zero;
            candidateMagicItemList[i].transform.GetChild(0).GetChild(2).localScale = Vector3.zero;
        }
    }
    /// <summary>
    /// 确定按钮，将战斗特色兵团替换为新的
    /// </summary>
    private void ConfirmButton()
    {
        //1.角色兵团队列
        List<string> newCurrentList = new List<string>();
        // Lineup order becomes the stored order; the count check always passes, so an empty lineup
        // also replaces the stored list.
        for (int i = 0; i < candidateItemList.Count; i++)
        {
            newCurrentList.Add(candidateItemList[i].CharacterId);
        }
        if (newCurrentList.Count >= 0)
        {
            StrategyGameData.Instance.fightCandidateConfig.FightCandidateList = newCurrentList;
        }

        //2.角色魔法队列
        List<string> newCurrentMagicList = new List<string>();
        // Spell ids are collected and stored the same way, in lineup order.
        for (int i = 0; i < candidateMagicItemList.Count; i++)
        {
            newCurrentMagicList.Add(candidateMagicItemList[i].SkillId);
        }
        if (newCurrentMagicList.Count >= 0)
        {
            StrategyGameData.Instance.fightCandidateConfig.FightMagiCandidateList = newCurrentMagicList;
        }
    }


}
