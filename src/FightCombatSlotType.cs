/// <summary>
/// Kind of lineup slot in the lineup editor: a troop slot or a spell slot.
/// </summary>
public enum FightCombatSlotType
{
    Character,
    Magic
}
