using UnityEngine;
using UnityEngine.UI;
using ZendaRa;
using ZendaRa.StrategyGameKit;

/// <summary>
/// Offers the next lineup slot for ad credits: ButtonAds charges the slot's row of the embattle
/// unlock table, then the slot count in PlayerPrefs is raised to open that slot and the view
/// closes, so the lineup editor below is built again with the new slot.
/// </summary>
public class BuySlotView : BaseView
{
    private Text describeText;
    private Button closeBtn;
    private ButtonAds buttonAds;

    public override void InitOnce()
    {
        base.InitOnce();
        describeText = transform.Find("bg/Text").GetComponent<Text>();
        closeBtn = transform.Find("bg/btn_close").GetComponent<Button>();
        buttonAds = transform.Find("bg/ButtonAds").GetComponent<ButtonAds>();
        describeText.text = LTLocalization.GetText("1050");
        buttonAds.adsText.text = LTLocalization.GetText("1051");
        closeBtn.onClick.AddListener(delegate
        {
            AudioManager.Instance.PlayTone("UI_Click");
            Singleton<ContextManager>.Instance.Pop();
        });
    }

    public override void OnEnter(BaseContext context)
    {
        base.OnEnter(context);
        BuySlotContext buySlotContext = (BuySlotContext)context;
        EmbattleUnlockDataConfig config = StrategyGameData.Instance.embattleUnlockConfig;
        ZendaRaObject slotData;
        int index;
        if (buySlotContext.fightCombatSlotType == FightCombatSlotType.Character)
        {
            EmbattleUnlockSlotData data = config.EmbattleUnlockDataDictionary[buySlotContext.id];
            index = config.EmbattleUnlockDataList.IndexOf(data);
            slotData = data;
        }
        else
        {
            EmbattleUnlockMagicSlotData data = config.EmbattleUnlockMagicDataDictionary[buySlotContext.id];
            index = config.EmbattleUnlockMagicDataList.IndexOf(data);
            slotData = data;
        }
        buttonAds.Init(slotData, delegate
        {
            PlayerPrefs.SetInt(FightCharacterSelectSlot.SlotKey(buySlotContext.fightCombatSlotType), index + 1);
            Singleton<ContextManager>.Instance.Pop();
        });
    }
}
