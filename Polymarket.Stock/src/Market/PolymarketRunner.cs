using Polymarket.Stock.Orders;
using GalmeLia.Stock.Markets;
using GalmeLia.Stock.Orders;
using GalmeLia.Stock.Stream;

namespace Polymarket.Stock.Market;

/// <summary>
/// Stock runner, that adds a stock order when an order update comes for
/// an order that is not already known to it.
/// </summary>
public sealed class PolymarketRunner(PolymarketMarket market) : StockRunner(market)
{
    /// <inheritdoc cref="StockRunner.OrderUpdate" />
    public override void OrderUpdate(StockOrderUpdate orderUpdate)
    {
        // Updates for other runners are ignored, so every runner of a market can receive the same
        // stream.
        if (orderUpdate.RunnerId != Id) return;

        StockOrder order;
        lock (Sync)
        {
            // An update for an unknown order creates it from the update's own fields, so orders
            // placed elsewhere are tracked too.
            if (!DicOrders.TryGetValue(orderUpdate.OrderId, out var foundOrder))
            {
                order = new PolymarketOrder
                {
                    OrderId = orderUpdate.OrderId,
                    MarketId = orderUpdate.MarketId,
                    RunnerId = orderUpdate.RunnerId,
                    Side = orderUpdate.Side,
                    Price = orderUpdate.Price,
                    Size = orderUpdate.Size,
                    PlacedAt = orderUpdate.PlacedAt
                };
                DicOrders.Add(order.OrderId, order);
            }
            else
                order = foundOrder;

            // An update without a status leaves the current status unchanged, and so does a matched
            // status that comes before the order's trades (a resting order's update, a taker's
            // placement answer): the order reads matched only with its fill booked.
            if (orderUpdate.Status is { } status && !((PolymarketOrder)order).Ahead(status)) order.SetStatus(status);

            Expect();
        }

        // Raised after the lock is released, so handlers never run while Sync is held.
        RaiseOrderChanged(order);
    }

    /// <inheritdoc />
    public override void TradeUpdate(StockFillUpdate tradeUpdate)
    {
        if (tradeUpdate.RunnerId != Id) return;

        StockOrder order;
        StockTrade? stockTrade;
        lock (Sync)
        {
            // A fill for an unknown order creates the order from the trade's side, price and size,
            // with no PlacedAt.
            if (!DicOrders.TryGetValue(tradeUpdate.OrderId, out var foundOrder))
            {
                order = new PolymarketOrder
                {
                    OrderId = tradeUpdate.OrderId,
                    MarketId = tradeUpdate.MarketId,
                    RunnerId = tradeUpdate.RunnerId,
                    Side = tradeUpdate.Trade.Side,
                    Price = tradeUpdate.Trade.Price,
                    Size = tradeUpdate.Trade.Size
                };
                DicOrders.Add(order.OrderId, order);
            }
            else
                order = foundOrder;

            stockTrade = order.TradeUpdate(tradeUpdate.Trade);
            // When the order yields no trade, nothing is calculated or raised. An order created
            // above stays registered.
            if (stockTrade is null) return;

            Calculate(stockTrade);
            Expect();
        }

        // The order change is raised before the trade, and both fire outside the lock.
        RaiseOrderChanged(order);
        RaiseTradeAdded(stockTrade);
    }
}
