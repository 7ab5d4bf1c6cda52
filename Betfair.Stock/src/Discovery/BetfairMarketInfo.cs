using System;

namespace Betfair.Stock.Discovery;

/// <summary>
/// A discovery for a market: the identifier that opens it, the market's context, and how much
/// was traded on it.
/// </summary>
public sealed record BetfairMarketInfo(
    string Id,
    string Name,
    string? MarketType,
    DateTimeOffset? StartAt,
    string EventId,
    string EventName,
    string? Venue,
    string? CountryCode,
    decimal Matched);
