namespace ZendaRa
{
    /// <summary>
    /// Kind of a ZendaRaObject; the buy buttons cast the object to its row class by it.
    /// </summary>
    public enum ZendaRaObjectType
    {
        CHARACTER,
        CHARACTERGROW,
        WEAPON,
        EQUIPMENT,
        COMBATSLOT,
        COMBATMAGICSLOT,
        /// <summary>
        /// 法术, bought through the buttons' default branch
        /// </summary>
        SKILL
    }
}
