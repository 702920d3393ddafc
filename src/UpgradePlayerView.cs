using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using ZendaRa;
using ZendaRa.StrategyGameKit;

/// <summary>
/// The upgrade screen of an unlocked carousel hero: its level, its stats now and at the next level,
/// and the next level's price (its CharacterGrowData) in gold, diamonds or ad credits. Paying
/// raises CharacterData.Level and hands the hero to the carousel, which rebuilds the model with the
/// new level's skin. At full level the buttons are disabled.
/// </summary>
public class UpgradePlayerView : BaseView
{
    private Text nameText;
    private Text levelText;
    private Text attackText;
    private Text defenceText;
    private Text hpText;
    private Button closeBtn;

    public override void InitOnce()
    {
        nameText = transform.Find("bg/name").GetComponent<Text>();
        levelText = transform.Find("bg/level").GetComponent<Text>();
        attackText = transform.Find("bg/attack").GetComponent<Text>();
        defenceText = transform.Find("bg/defence").GetComponent<Text>();
        hpText = transform.Find("bg/hp").GetComponent<Text>();
        closeBtn = transform.Find("bg/Button_close").GetComponent<Button>();
        closeBtn.onClick.AddListener(delegate { AudioManager.Instance.PlayTone("UI_Click"); Singleton<ContextManager>.Instance.Pop(); });
    }

    public override void OnEnter(BaseContext context)
    {
        base.OnEnter(context);
        Refresh();
    }

    /// <summary>
    /// The buttons keep a full-level look once given it, so the view is built anew for the next hero.
    /// </summary>
    public override void OnExit(BaseContext context)
    {
        base.OnExit(context);
        Destroy(gameObject);
    }

    private void Refresh()
    {
        CharacterData data = StrategyGameData.Instance.characterDataConfig.characterDataDictionary[UpgradePlayerContext.ID];
        Dictionary<string, CharacterGrowData> growDictionary = StrategyGameData.Instance.characterGrowDataConfig.characterGrowDataDictionary;
        // Level n is shown as n + 1 and has the grow row of that level ("002" for Level 1); Level 0
        // has the character's own stats. No row for the next level means full level.
        CharacterGrowData current;
        CharacterGrowData next;
        growDictionary.TryGetValue(data.Id + (data.Level + 1).ToString("D3"), out current);
        growDictionary.TryGetValue(data.Id + (data.Level + 2).ToString("D3"), out next);

        nameText.text = data.name;
        levelText.text = LTLocalization.GetText("Level") + " " + (data.Level + 1);
        attackText.text = LTLocalization.GetText("Attack") + " " + (current != null ? current.attack : data.attack) + (next != null ? " > " + next.attack : string.Empty);
        defenceText.text = LTLocalization.GetText("Defence") + " " + (current != null ? current.defence : data.defence) + (next != null ? " > " + next.defence : string.Empty);
        hpText.text = LTLocalization.GetText("Hp") + " " + (current != null ? current.hp : data.hp) + (next != null ? " > " + next.hp : string.Empty);

        bool isFullLevel = next == null;
        ZendaRaObject price = isFullLevel ? (ZendaRaObject)data : next;
        PayButtons.Init(transform.Find("bg"), price, Upgrade, isFullLevel);
    }

    private void Upgrade()
    {
        StrategyGameData.Instance.characterDataConfig.characterDataDictionary[UpgradePlayerContext.ID].Level++;
        // The carousel replaces the model and publishes a new Instance holding the new one.
        UpgradePlayerContext.Instance.characterUpgradeEvent(UpgradePlayerContext.Instance.characterSelectItem);
        Refresh();
    }
}
