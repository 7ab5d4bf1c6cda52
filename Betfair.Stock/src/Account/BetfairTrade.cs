namespace Betfair.Stock.Account;

/// <summary>
/// A bet on a Betfair market.
/// </summary>
public sealed class BetfairTrade : GalmeLia.Stock.Account.StockTrade
{
    /// <summary>
    /// The profit or loss on the bet, when known.
    /// </summary>
    public decimal? ProfitLoss { get; init; }

    /// <summary>
    /// The commission Betfair levied on the market.
    /// </summary>
    public decimal MarketCommission { get; init; }

    /// <summary>
    /// The sport the market is under.
    /// </summary>
    public string? SportId { get; init; }

    /// <summary>The sport's name, likewise.</summary>
    public string? SportName { get; init; }
}
