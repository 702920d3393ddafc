/*
 * Opens the UI type registered as BuySlotView, carrying a fight combat slot type and an id, and
 * exposes itself through the static Instance.
 */
using ZendaRa;
using UnityEngine;
using UnityEngine.UI;
using ZendaRa.StrategyGameKit;

public class BuySlotContext : BaseContext
{

    public static BuySlotContext Instance;

    public FightCombatSlotType fightCombatSlotType;

    public string id;

    public BuySlotContext(FightCombatSlotType fightCombatSlotType, string id) : base(Singleton<UIManager>.Instance.GetUIType("BuySlotView"))
    {
        // Each construction overwrites Instance, so it always refers to the latest context built.
        Instance = this;
        this.fightCombatSlotType = fightCombatSlotType;
        this.id = id;
    }

}
