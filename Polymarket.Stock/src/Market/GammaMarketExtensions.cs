using Polymarket.Net.Api.Models;
using GalmeLia.Stock.Markets;

namespace Polymarket.Stock.Market;

/// <summary>Gamma market to stock market, plus the finished and start distinctions.</summary>
internal static class GammaMarketExtensions
{
    /// <summary>
    /// Gamma can have uma_resolution_status set on an unfinished game. This
    /// confirms result, but not finish.
    /// </summary>
    public static bool HasResult(this GammaMarket m) =>
        string.Equals(m.UmaResolutionStatus, "proposed", StringComparison.OrdinalIgnoreCase) ||
        string.Equals(m.UmaResolutionStatus, "resolved", StringComparison.OrdinalIgnoreCase);

    /// <summary>
    /// `gameStartTime` is the exact match start ("2026-07-19 00:30:00+00"),
    /// `eventStartTime` the fallback when it is missing.
    /// </summary>
    public static DateTimeOffset? StartTime(this GammaMarket m) => PolyTimes.Parse(m.GameStartTime) ?? m.EventStartTime;

    /// <summary>Closed, archived, inactive or no longer accepting orders.</summary>
    public static bool IsFinished(this GammaMarket m) =>
        m.Closed == true || m.Archived == true || m.Active == false || m.AcceptingOrders == false;

    /// <summary>
    /// Throws when conditionId is missing.
    /// </summary>
    public static PolymarketMarket ToStockMarket(this GammaMarket m, PolymarketEvent stockEvent)
    {
        // The fee applies only when FeesEnabled is explicitly true. A missing schedule or rate
        // gives 0.
        var feeRate = m.FeesEnabled == true ? m.FeeSchedule?.Rate ?? 0 : 0;
        // Only the first event is consulted. When one is present, its live flag alone decides
        // InPlay, and the start time is ignored.
        var firstEvent = m.Events?.FirstOrDefault();
        // Reads gameStartTime only, without the eventStartTime fallback that StartTime uses.
        var startTime = PolyTimes.Parse(m.GameStartTime);

        // State follows IsFinished, so a market that only stopped accepting orders is Closed.
        var stockMarket = new PolymarketMarket(stockEvent)
        {
            Id = m.ConditionId ?? throw new InvalidDataException("Gamma market came without conditionId"),
            Name = GammaEventExtensions.WithoutLeague(m.Question, stockEvent.League),
            State = m.IsFinished() ? StockMarketState.Closed : StockMarketState.Open,
            FeeRate = feeRate,
            MinimumShares = m.OrderMinSize,
            MarketType = m.SportsMarketType,
            GroupTitle = m.GroupItemTitle is { Length: > 0 } ? m.GroupItemTitle : m.Question,
            InPlay = m.Closed != true && (firstEvent is not null ? firstEvent.IsLive() : startTime.HasValue && startTime.Value <= DateTimeOffset.UtcNow)
        };

        // Malformed or uneven outcome and id lists give no runners and no mirror, rather than an
        // exception.
        var ids = PolyJson.Tokens(m.Outcomes, m.ClobTokenIds);
        stockMarket.AddRunners(stockMarket.Runners(ids));

        // A binary market mirrors its two outcomes.
        if (ids.Count == 2) stockMarket.SetMirror(ids[0].TokenId, ids[1].TokenId);
        return stockMarket;
    }
}
