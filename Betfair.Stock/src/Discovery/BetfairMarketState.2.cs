namespace Betfair.Stock.Discovery;

/// <summary>
/// A snapshot of a market's state, keyed by its id. It carries
/// whether the market is in play and the total matched amount taken on it.
/// </summary>
/// <param name="MarketId">The string market id.</param>
/// <param name="InPlay">True when the market is in play.</param>
/// <param name="Matched">The total matched amount taken on the market.</param>
public sealed record BetfairMarketState(string MarketId, bool InPlay, decimal Matched);
