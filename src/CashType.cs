using ZendaRa;

/// <summary>
/// The cash names DropPackManager compares drop items with; they are GameCashType values.
/// </summary>
public static class CashType
{
    public const GameCashType Diamond = GameCashType.DIAMOND;
}
