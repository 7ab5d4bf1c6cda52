namespace Betfair.Stock.Discovery;

/// <summary>
/// A Betfair market, identified by its string market id and described with
/// the display name, market type, event, venue, country, start time and
/// total matched amount.
/// </summary>
/// <param name="Id">The string market id.</param>
/// <param name="Name">The market name.</param>
/// <param name="MarketType">The market type.</param>
/// <param name="StartAt">The market start time, when reported.</param>
/// <param name="EventId">The string id of the event the market belongs to.</param>
/// <param name="EventName">The event name.</param>
/// <param name="Venue">The venue the event takes place at.</param>
/// <param name="CountryCode">The country the event takes place in.</param>
/// <param name="Matched">The total matched amount taken on the market.</param>
public sealed record BetfairMarket(
    string Id,
    string Name,
    string MarketType,
    DateTimeOffset? StartAt,
    string EventId,
    string EventName,
    string Venue,
    string CountryCode,
    decimal Matched);
