/*
 * Builds a PolymarketMarket under a given event from a CLOB market, deriving open or closed state,
 * in-play status and fee rate, then adds one runner per token that has an id and mirrors the pair
 * when exactly two remain.
 */
using Polymarket.Net.Api.Models;
using GalmeLia.Stock.Markets;

namespace Polymarket.Stock.Market;

/// <summary>
/// A CLOB market to a stock market: active, closed, accepting_orders and
/// enable_order_book are the tradeable state, game_start_time stays an ISO string.
/// </summary>
internal static class ClobMarketExtensions
{
    public static PolymarketMarket ToStockMarket(this ClobMarket m, decimal takerFeeRate, PolymarketEvent stockEvent)
    {
        var startTime = PolyTimes.Parse(m.GameStartTime);

        // A missing flag counts as open: only Active false, Closed true, AcceptingOrders false or
        // EnableOrderBook false closes the market.
        var stockMarket = new PolymarketMarket(stockEvent)
        {
            Id = m.ConditionId ?? throw new InvalidDataException("CLOB market came without condition_id"),
            Name = GammaEventExtensions.WithoutLeague(m.Question, stockEvent.League),
            State = m.Active != false && m.Closed != true && (m.AcceptingOrders != false && m.EnableOrderBook != false)
                ? StockMarketState.Open
                : StockMarketState.Closed,
            BetDelay = m.SecondsDelay,
            FeeRate = takerFeeRate,
            MinimumShares = m.MinimumOrderSize,
            InPlay = startTime.HasValue && startTime.Value <= DateTimeOffset.UtcNow && m.Closed != true
        };

        // Tokens without an id are skipped, so the two-runner mirror check counts only the kept
        // tokens.
        var ids = new List<(string TokenId, string Outcome)>();
        foreach (var t in m.Tokens ?? [])
            if (t.TokenId is not null) ids.Add((t.TokenId, t.Outcome));
        stockMarket.AddRunners(stockMarket.Runners(ids));

        if (ids.Count == 2) stockMarket.SetMirror(ids[0].TokenId, ids[1].TokenId);
        return stockMarket;
    }
}
