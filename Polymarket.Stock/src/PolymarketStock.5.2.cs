/*
 * Holds event search and the resync of the user's own orders. Search turns hits into nodes. The
 * resync raises OrderUpdated for every past trade first and then for each open order, so listeners
 * get fills before resting orders.
 */
using Microsoft.Extensions.Logging;
using Polymarket.Net.Api;
using GalmeLia.Stock;

namespace Polymarket.Stock;

/// <summary>
/// Polymarket exchange for GalmeLia.Stock.
/// </summary>
public sealed partial class PolymarketStock : BetStock, IStock
{
    // Free-text event search; the result count is clamped to 1..100.
    private async Task<StockNodePage> SearchNodesAsync(StockMarketFilter filter, CancellationToken ct)
    {
        // Limit 0 asks for 1 result, and 500 asks for 100.
        var found = await _gamma.SearchAsync(filter.Search, Math.Clamp(filter.Limit, 1, 100), ct);
        // A failed call or a null payload leaves events null, which gives an empty page instead of
        // an exception.
        var events = found.IsSuccess ? found.Data?.Events : null;

        return new StockNodePage
        {
            Nodes = events == null ? [] : ToEventNodes(events, filter)
        };
    }

    // Replays recent fills and posted open orders once the user stream is subscribed.
    private async Task ReconcileOwnOrdersAsync()
    {
        try
        {
            // Each trade is reported as a filled order with nothing remaining and one trade entry
            // copied from it. A missing order or outcome id becomes an empty string.
            foreach (var trade in await GetTradeHistoryAsync(100, default))
            {
                OrderUpdated?.Invoke(new StockOrderUpdate
                {
                    OrderId = trade.OrderId ?? string.Empty,
                    MarketId = trade.MarketId,
                    OutcomeId = trade.OutcomeId ?? string.Empty,
                    Side = trade.Side,
                    Status = StockOrderStatus.Filled,
                    Price = trade.Price,
                    Size = trade.Size,
                    SizeRemaining = 0,
                    Trades =
                    [
                        new StockOrderTrade
                        {
                            TradeId = trade.TradeId,
                            Side = trade.Side,
                            Price = trade.Price,
                            Size = trade.Size,
                            Fee = trade.Fee,
                            IsMaker = trade.IsMaker,
                            MatchedAt = trade.MatchedAt
                        }
                    ]
                });
            }

            foreach (var order in await GetOpenOrdersAsync(default))
            {
                // Orders whose BetId is null or empty are skipped, because their update would have
                // no order id.
                if (order.BetId is not { Length: > 0 })
                {
                    continue;
                }

                OrderUpdated?.Invoke(new StockOrderUpdate
                {
                    OrderId = order.BetId,
                    MarketId = order.MarketId ?? string.Empty,
                    OutcomeId = order.OutcomeId ?? string.Empty,
                    Side = order.Side,
                    Status = order.Status,
                    Price = order.Price,
                    Size = order.Size,
                    SizeRemaining = order.SizeRemaining ?? order.Size,
                    Trades = []
                });
            }
        }
        catch (Exception ex)
        {
            // A failure in either fetch or in a listener is logged and swallowed. Updates already
            // raised stay raised, and the rest are skipped.
            Logger.LogWarning(ex, "Failed to reconcile own orders after user stream subscribe");
        }
    }
}
