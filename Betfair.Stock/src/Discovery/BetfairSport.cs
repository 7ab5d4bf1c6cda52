namespace Betfair.Stock.Discovery;

/// <summary>
/// A sport the exchange offers: its identifier, its name, and how many markets it carries — all
/// as Betfair reports them.
/// </summary>
public sealed record BetfairSport(string Id, string Name, int MarketCount);
