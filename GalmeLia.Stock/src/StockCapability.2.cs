namespace GalmeLia.Stock;

/// <summary>
/// Features an exchange may or may not offer; callers check before using one.
/// </summary>
public enum StockCapability
{
    /// buy and sell with a price
    TradedByPrice,

    /// keep an order in play
    KeepInPlay,

    /// pull standing, unmatched orders
    CancelUnmatched,

    /// live scores for the games underway
    GameScores,

    /// claim what settled markets owe
    Redeem,

    /// one game's event-by-event record
    GameBoard,
}
