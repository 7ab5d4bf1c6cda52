using GalmeLia.Stock.Markets;

namespace Polymarket.Stock.Market;

/// <summary>
/// Stock market with the venue's fee rate, minimum order and grouping.
/// </summary>
public sealed class PolymarketMarket(PolymarketEvent stockEvent) : StockMarket(stockEvent)
{
    /// <summary>Fee rate from the fee schedule, 0 for a toll-free market.</summary>
    public decimal FeeRate { get; init; }

    /// <summary>The venue's minimum order size, when known: held as the market's MinStake, since a stake of that many always buys enough shares.</summary>
    public decimal? MinimumShares { get => MinStake > 0 ? MinStake : null; init => MinStake = value ?? 0; }

    /// <summary>The venue's `sportsMarketType` token: "totals", "spreads", "moneyline".</summary>
    public string? MarketType { get; init; }

    /// <summary>The group item title, or the question when there is none.</summary>
    public string? GroupTitle { get; init; }

    /// <summary>
    /// Compares the share count with the minimum in shares.
    /// </summary>
    public override bool MeetsMinimum(decimal price, decimal size)
    {
        // With no minimum known, every order passes.
        if (MinimumShares is not { } min) return true; // no minimum known

        // Example: 10 shares at 0.5 meet a minimum of 5 shares.
        return size >= min;
    }
}
