namespace Betfair.Stock.Discovery;

/// <summary>
/// The bits of a market's state a stream's market-change message has: whether it is in play and
/// how much was matched on it.
/// </summary>
public sealed record BetfairMarketState(string MarketId, bool InPlay, decimal Matched);
