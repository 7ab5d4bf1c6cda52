namespace GalmeLia.Stock;

/// Capability flags the orchestrator reads instead of branching on feed type.
public enum StockCapability
{
    /// <summary>
    /// KeepInPlay is member zero; each flag is queried through IStock.Supports.
    /// </summary>
    KeepInPlay,

    /// Plain cancel-all of unmatched orders.
    CancelUnmatched,

    /// Scores and match phases from the feed's own game records.
    GameScores,

    /// Settle a won market's tokens into the wallet.
    Redeem,

    GameBoard,
}
