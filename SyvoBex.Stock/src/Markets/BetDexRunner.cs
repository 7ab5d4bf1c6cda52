using System.Collections.Concurrent;
using GalmeLia.Stock.Markets;
using GalmeLia.Stock.Orders;
using GalmeLia.Stock.Stream;

namespace SyvoBex.Stock.Markets;

/// <summary>
/// A BetDex runner: its orders by broker id, the shared G's bookkeeping.
/// </summary>
public sealed class BetDexRunner(BetDexMarket market) : StockRunner(market)
{
    public override void OrderUpdate(StockOrderUpdate orderUpdate)
    {
        // Frames for another runner are ignored.
        if (orderUpdate.RunnerId != Id) return;

        // Fills are collected under the lock and raised only after it is released, so no handler
        // runs while Sync is held.
        var added = new List<StockTrade>();
        StockOrder order;
        StockOrder? released = null;

        lock (Sync)
        {
            // The broker id now names the order, so our held id steps
            // aside: the confirming update is the whole order, fills
            // included. Repeated frames carry none, so the pop is a
            // no-op once it has been held.
            if (orderUpdate.CustomOrderId is { } custom && DicDrafts.Remove(custom, out var held))
            {
                held.SetStatus(StockOrderStatus.Matched);
                released = held;
            }

            // Only the first frame for a broker id creates the order. Later frames change only its
            // status and trades, never its price, size or side.
            if (!DicOrders.TryGetValue(orderUpdate.OrderId, out order!))
            {
                order = new StockOrder
                {
                    OrderId = orderUpdate.OrderId,
                    CustomOrderId = orderUpdate.CustomOrderId,
                    MarketId = orderUpdate.MarketId,
                    RunnerId = orderUpdate.RunnerId,
                    Side = orderUpdate.Side,
                    Price = orderUpdate.Price,
                    Size = orderUpdate.Size,
                    PlacedAt = orderUpdate.PlacedAt
                };
                DicOrders.Add(order.OrderId, order);

                // Fills that arrived before the order are replayed now, in arrival order.
                if (DicFills.Remove(order.OrderId, out var waiting))
                    foreach (var wait in waiting)
                        if (order.TradeUpdate(wait) is { } late)
                        {
                            Calculate(late);
                            added.Add(late);
                        }
            }

            // An own frame is a complete broker update: the full order with
            // its matched stake and update time.
            if (orderUpdate.Status is { } status)
                order.SetStatus(status);

            // Only trades that TradeUpdate returns are calculated and raised.
            foreach (var trade in orderUpdate.Trades)
                if (order.TradeUpdate(trade) is { } fresh)
                {
                    Calculate(fresh);
                    added.Add(fresh);
                }

            Expect();
        }

        // Events fire in this order: the released draft, then the order, then each new trade.
        if (released is not null)
            RaiseDraftChanged(released);

        RaiseOrderChanged(order);

        foreach (var fill in added)
            RaiseTradeAdded(fill);
    }

    /// <summary>
    /// A fill for an order not yet seen is parked in DicFills and raises nothing until that order's
    /// frame arrives.
    /// </summary>
    public override void TradeUpdate(StockFillUpdate tradeUpdate)
    {
        if (tradeUpdate.RunnerId != Id) return;

        StockOrder order;
        StockTrade added;

        lock (Sync)
        {
            // The order may not have landed on this client yet; hold the
            // fill, it carries what an own frame would.
            if (!DicOrders.TryGetValue(tradeUpdate.OrderId, out var found))
            {
                if (!DicFills.TryGetValue(tradeUpdate.OrderId, out var waiting))
                {
                    waiting = [];
                    DicFills.Add(tradeUpdate.OrderId, waiting);
                }
                waiting.Add(tradeUpdate.Trade);
                return;
            }
            order = found;

            // A fill that TradeUpdate rejects returns before Expect and raises no event.
            if (order.TradeUpdate(tradeUpdate.Trade) is not { } fresh) return;
            Calculate(fresh);
            added = fresh;
            Expect();
        }

        RaiseOrderChanged(order);
        RaiseTradeAdded(added);
    }
}
