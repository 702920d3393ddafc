namespace ZendaRa.StrategyGameKit
{
    /// <summary>
    /// 被攻击部位, taken from the tag of the collider that was hit.
    /// </summary>
    public enum CharacterPart
    {
        Body,
        Head
    }
}
