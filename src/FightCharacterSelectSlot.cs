using UnityEngine;
using UnityEngine.UI;
using ZendaRa;
using ZendaRa.StrategyGameKit;

/// <summary>
/// A place in the lineup row of the lineup editor. The first slots are open, as many as the
/// PlayerPrefs slot count says; the others show the lock, and only the next one's lock can be
/// clicked, which offers it for sale through BuySlotContext. The slot at index i is sold by the
/// i-th row of the embattle unlock table.
/// </summary>
public class FightCharacterSelectSlot : MonoBehaviour
{
    /// <summary>
    /// PlayerPrefs key of the number of open slots of a kind
    /// </summary>
    public static string SlotKey(FightCombatSlotType type)
    {
        return type == FightCombatSlotType.Character ? "CurrentCombatCharacterSlotId" : "CurrentCombatMagicSlotId";
    }

    public void Initialize(FightCombatSlotType type, int index)
    {
        int openCount = PlayerPrefs.GetInt(SlotKey(type));
        GameObject lockObj = transform.Find("lock").gameObject;
        lockObj.SetActive(index >= openCount);

        Button buyBtn = lockObj.GetComponent<Button>();
        buyBtn.interactable = index == openCount;
        buyBtn.onClick.RemoveAllListeners();
        buyBtn.onClick.AddListener(delegate
        {
            AudioManager.Instance.PlayTone("UI_Click");
            EmbattleUnlockDataConfig config = StrategyGameData.Instance.embattleUnlockConfig;
            string id = type == FightCombatSlotType.Character ? config.EmbattleUnlockDataList[index].id : config.EmbattleUnlockMagicDataList[index].id;
            Singleton<ContextManager>.Instance.Push(new BuySlotContext(type, id));
        });
    }
}
