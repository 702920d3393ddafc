namespace ZendaRa.StrategyGameKit
{
    /// <summary>
    /// 角色的战斗数据: team, stats, table data and the animation bridge.
    /// </summary>
    public interface IWiardGame
    {
        string CharacterId { get; set; }

        TeamType TeamType { get; set; }

        float DefenceValue { get; set; }

        float AttackValue { get; set; }

        CharacterData CharacterData { get; set; }

        AnimationBridge AnimationBridge { get; set; }

        int SortingOrder { get; set; }
    }
}
