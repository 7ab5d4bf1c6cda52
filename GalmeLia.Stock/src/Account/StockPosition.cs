namespace GalmeLia.Stock.Account;

/// An open position — one outcome held. <c>Pnl</c> is the open gain or loss,
/// <c>ValueKnown</c>/<c>PnlKnown</c> flag a value the feed reported.
public class StockPosition
{
    public required string MarketId { get; init; }
    public required string RunnerId { get; init; }
    public string? MarketName { get; init; }
    public string? EventName { get; init; }
    public string? OutcomeTitle { get; init; }
    public string? IconUrl { get; init; }
    public decimal Size { get; init; }
    public decimal AvgPrice { get; init; }
    public decimal CurrentPrice { get; init; }
    public decimal Value { get; init; }
    public decimal Pnl { get; init; }
    public decimal Cost { get; init; }
    /// <summary>
    /// Both flags default to true, so a feed must set them false when Value or Pnl was not
    /// reported; otherwise a zero reads as a real figure.
    /// </summary>
    public bool ValueKnown { get; init; } = true;
    public bool PnlKnown { get; init; } = true;

    /// True once the market it sits on has closed (the outcome is final); false while the
    /// market is still live.
    public bool IsSettled { get; init; }

    /// Expected end of the position's event (unix seconds), when known.
    public long? EndAt { get; init; }
}
