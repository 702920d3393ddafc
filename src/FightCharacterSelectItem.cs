using System;
using System.Collections.Generic;
using ZendaRa.StrategyGameKit;

/// <summary>
/// A troop in the lineup editor.
/// </summary>
public class FightCharacterSelectItem : FightSelectItem
{
    private string characterId;

    public string CharacterId
    {
        get { return characterId; }
    }

    public void Init(string characterId, FightCharacterSelectItemStatus status, Action<FightCharacterSelectItem> onClick)
    {
        this.characterId = characterId;
        // The icon is picked by the troop's position in the character table
        List<CharacterData> characterDataList = StrategyGameData.Instance.characterDataConfig.characterDataList;
        int index = characterDataList.FindIndex(c => c.Id == characterId);
        Init(WiardGameData.Instance.UISpriteArray.playerSprites[index], status, delegate { onClick(this); });
    }
}
