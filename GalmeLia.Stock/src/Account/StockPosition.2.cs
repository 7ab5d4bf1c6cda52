using GalmeLia.Stock;

namespace GalmeLia.Stock.Account;

/// Something an account is exposed to on one outcome, live or settled.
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

    /// What the holding is worth now.
    public decimal Value { get; init; }

    /// <summary>
    /// Only meaningful when PnlKnown is true.
    /// </summary>
    public decimal Pnl { get; init; }

    public decimal Cost { get; init; }

    public bool IsSettled { get; init; }

    public DateTimeOffset? EndAt { get; init; }

    /// Tells a worth of zero apart from a worth that could not be worked out.
    public bool ValueKnown { get; init; } = true;

    /// As ValueKnown, for the profit and loss figure.
    public bool PnlKnown { get; init; } = true;
}
