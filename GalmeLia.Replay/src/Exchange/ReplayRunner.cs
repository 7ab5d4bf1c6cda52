using System.Collections.Generic;
using GalmeLia.Stock.Markets;
using GalmeLia.Stock.Orders;
using GalmeLia.Stock.Stream;

namespace GalmeLia.Replay.Exchange;

/// <summary>
/// <para>
/// A runner fed by the simulated exchange in place of a WebSocket stream: the
/// replay's orders and trades arrive through the same update paths the live
/// socket's do, so the book's handling cannot tell the difference.
/// </para>
/// <para>
/// A fill that arrives before the state that creates its order is parked
/// under the order's id, and the creating state folds it in.
/// </para>
/// </summary>
public sealed class ReplayRunner : StockRunner
{
    public ReplayRunner(StockMarket market) : base(market)
    {
    }

    /// <inheritdoc />
    public override void OrderUpdate(StockOrderUpdate orderUpdate)
    {
        // Updates for any other runner are ignored.
        if (orderUpdate.RunnerId != Id)
        {
            return;
        }

        var trades = new List<StockTrade>();
        StockOrder updateOrder;
        StockOrder? draft = null;

        lock (Sync)
        {
            // The state that names the venue id retires the placement draft held
            // under the caller's custom id.
            if (orderUpdate.CustomOrderId is { } customId && DicDrafts.Remove(customId, out draft))
            {
                // The retired draft is raised as changed only after the lock is released.
                draft.SetStatus(StockOrderStatus.NotPlaced);
            }

            if (!DicOrders.TryGetValue(orderUpdate.OrderId, out updateOrder))
            {
                updateOrder = new StockOrder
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

                DicOrders.Add(updateOrder.OrderId, updateOrder);

                // Fills that arrived before the state that created this order have been
                // parked under its id (see TradeUpdate).
                if (DicFills.Remove(updateOrder.OrderId, out var early))
                {
                    // Parked fills are folded in before the update's status and its own trades, so
                    // they count in arrival order.
                    foreach (var fill in early)
                    {
                        // A fill the order returns no trade for raises nothing.
                        if (updateOrder.TradeUpdate(fill) is { } earlyTrade)
                        {
                            Calculate(earlyTrade);
                            trades.Add(earlyTrade);
                        }
                    }
                }
            }

            if (orderUpdate.Status is { } status)
            {
                updateOrder.SetStatus(status);
            }

            foreach (var tradeUpdate in orderUpdate.Trades)
            {
                if (updateOrder.TradeUpdate(tradeUpdate) is { } updateTrade)
                {
                    Calculate(updateTrade);
                    trades.Add(updateTrade);
                }
            }

            // Expect runs once, under the lock, after every change this update makes.
            Expect();
        }

        // Events are raised after the lock is released, so handlers run without Sync held. The
        // draft comes first, then the order, then each trade.
        if (draft is not null)
        {
            RaiseDraftChanged(draft);
        }

        RaiseOrderChanged(updateOrder);

        foreach (var trade in trades)
        {
            RaiseTradeAdded(trade);
        }
    }

    /// <inheritdoc />
    public override void TradeUpdate(StockFillUpdate tradeUpdate)
    {
        if (tradeUpdate.RunnerId != Id)
        {
            return;
        }

        StockOrder order;
        StockTrade trade;

        lock (Sync)
        {
            if (!DicOrders.TryGetValue(tradeUpdate.OrderId, out var known))
            {
                // The fill beat its own placement state to the runner: park it for the
                // creating state to pick up (see OrderUpdate).
                if (!DicFills.TryGetValue(tradeUpdate.OrderId, out var early))
                {
                    // Parked fills raise no events here; they are raised when the creating state
                    // arrives. A fill whose order never arrives stays parked.
                    early = [];
                    DicFills.Add(tradeUpdate.OrderId, early);
                }

                early.Add(tradeUpdate.Trade);
                return;
            }

            order = known;

            // A fill that yields no trade leaves no change to raise.
            if (order.TradeUpdate(tradeUpdate.Trade) is not { } found)
            {
                return;
            }

            trade = found;

            Calculate(trade);
            Expect();
        }

        RaiseOrderChanged(order);
        RaiseTradeAdded(trade);
    }
}
