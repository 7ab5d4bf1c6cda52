namespace Betfair.Stock.Discovery;

/// <summary>One Betfair event.</summary>
public sealed record BetfairEvent(
    string Id,
    string Name,
    string? CountryCode,
    string? Venue,
    DateTimeOffset? OpenDate);
