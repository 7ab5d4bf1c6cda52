using System.Collections.Concurrent;
using GalmeLia.Stock.Orders;
using GalmeLia.Stock.Stream;

namespace Betfair.Stock.Orders;

/// <summary>Turns Betfair's running order state into stock trades, per bet.</summary>
/// <remarks>
/// The Stream reports each order's cumulative matched size and its average matched price, so
/// the price of the newly-matched delta is recovered by size-weighting — no
/// per-match records are needed to keep P&amp;L honest.
/// </remarks>
public sealed class BetfairFills
{
    private readonly ConcurrentDictionary<string, string> _markets = new();
    private readonly ConcurrentDictionary<string, BetfairBetFills> _bets = new();

    /// <summary>Remember the market an order was placed in; the stream does not repeat it.</summary>
    public void Remember(string betId, string marketId) => _markets[betId] = marketId;

    public string? MarketOf(string betId) => _markets.GetValueOrDefault(betId);

    public decimal MatchedOf(string betId)
    {
        if (!_bets.TryGetValue(betId, out var bet))
            return 0m;

        lock (bet)
            return bet.Matched;
    }

    /// <summary>
    /// Advance to the cumulative matched size; the new delta becomes a trade, its
    /// price recovered from the average. Null if nothing new has matched.
    /// </summary>
    public StockOrderTrade? Advance(string betId, StockSide side, decimal matched, decimal? averagePrice, DateTimeOffset? at)
    {
        // One state object per bet, locked so concurrent stream updates for the same bet cannot
        // double-count a delta.
        var bet = _bets.GetOrAdd(betId, _ => new BetfairBetFills());

        lock (bet)
        {
            // A replayed or stale update, or one without a positive average, yields no trade and
            // leaves the state untouched.
            if (matched <= bet.Matched || averagePrice is not > 0m)
                return null;

            var delta = matched - bet.Matched;
            // Round to two places — the recovered price carries division noise.
            var price = Math.Round((averagePrice.Value * matched - bet.AveragePrice * bet.Matched) / delta, 2);
            var trade = new StockOrderTrade
            {
                TradeId = betId + ":" + matched.ToString(System.Globalization.CultureInfo.InvariantCulture),
                Side = side,
                Price = price > 1m ? price : averagePrice.Value,
                Size = delta,
                FeeKnown = false, // Betfair does not report a match's commission
                MatchedAt = at,
            };

            bet.Matched = matched;
            bet.AveragePrice = averagePrice.Value;
            bet.Trades.Add(trade);

            return trade;
        }
    }

    public IReadOnlyList<StockOrderTrade> Trades(string betId)
    {
        if (!_bets.TryGetValue(betId, out var bet))
            return [];

        lock (bet)
            return [.. bet.Trades];
    }
}

public sealed class BetfairBetFills
{
    public decimal Matched { get; set; }

    /// <summary>Running average matched price of the whole bet, as Betfair reports it.</summary>
    public decimal AveragePrice { get; set; }

    public List<StockOrderTrade> Trades { get; } = [];
}
