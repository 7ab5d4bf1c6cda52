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

    /// Traded volume per price is reported.
    TradedVolume,

    /// Account features: balances, positions, history.
    Account,

    /// Market browsing and market data.
    Markets,

    /// Order placement.
    Orders,

    /// Balances are reported.
    Balances,

    /// Prices are reported.
    Prices,

    /// The market tree can be browsed.
    Discovery,

    /// Open positions are reported.
    Positions,

    /// Orders execute on chain.
    Executes,

    /// Spending needs an allowance first.
    Allowance,

    /// Order changes are pushed.
    OrderEvents,

    // Names the callers use for the members above.
    Accounts = Account,
    Games = GameScores,
    StreamGames = GameScores,
    GameStream = GameScores,
    Boards = GameBoard,
    StreamGameBoard = GameBoard,
    CancelUnmatchedSize = CancelUnmatched,
}
