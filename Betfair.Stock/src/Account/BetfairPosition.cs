using GalmeLia.Stock.Account;
namespace Betfair.Stock.Account;

/// <summary>
/// One market's matched bets, per runner: matched size with a
/// volume-weighted price on each side, and the profit the exchange gives
/// for that runner winning (commission included).
/// </summary>
public sealed class BetfairPosition : StockPosition
{
    /// <summary>
    /// One entry per runner of the market, with runner names in the exchange's sort order when they
    /// are known.
    /// </summary>
    public required IReadOnlyList<BetfairExposure> Exposures { get; init; }
}
