using BetSx.Net.Api;
using BetSx.Net.Api.Enums;
using BetSx.Stock.Discovery;
using GalmeLia.Stock.Markets;

namespace BetSx.Stock.Market;

/// <summary>
/// Conversions of SX market contracts into the discovery report.
/// </summary>
internal static class SxMarketExtensions
{
    /// <summary>
    /// The event's name as it reads on the venue: its teams.
    /// </summary>
    public static string EventName(this SxMarket market) =>
        market.TeamOneName + " v " + market.TeamTwoName;

    /// <summary>
    /// The market as the discovery report describes it: the SX identifier, the two outcome
    /// names, the type, the line and main-line flag, whether it is open, whether it is open and
    /// already started, and the date the match starts.
    /// </summary>
    public static BetSxMarketInfo ToMarketInfo(this SxMarket market)
    {
        // GameTime is in Unix seconds; a missing time leaves the start null.
        DateTimeOffset? startsAt = market.GameTime.HasValue
            ? DateTimeOffset.FromUnixTimeSeconds(market.GameTime.Value)
            : null;

        var type = SxMarketTypes.Of(market.Type);
        var open = market.Status == SxMarketStatus.Active;

        // With no start, the lifted comparison startsAt <= now is false, so such a market never
        // reads as started. A null MainLine reads as not main line.
        return new BetSxMarketInfo(
            market.MarketHash,
            market.OutcomeOneName + " / " + market.OutcomeTwoName,
            market.Type,
            type.Name,
            type.Rank,
            market.Line,
            market.MainLine ?? false,
            open ? StockMarketState.Open : StockMarketState.Closed,
            open && startsAt <= DateTimeOffset.UtcNow,
            startsAt);
    }
}
