using GalmeLia.Stock.Markets;
using GalmeLia.Stock.Orders;
using GalmeLia.Stock.Stream;

namespace BetSx.Stock.Market;

/// <summary>
/// An SX match exchange runner — one bet market outcome.
/// </summary>
/// <param name="market">The market this runner belongs to.</param>
public sealed class BetSxRunner(BetSxMarket market) : StockRunner(market)
{
    /// <summary>
    /// The green value, or null if there is no green stake or it is below the minimum stake.
    /// </summary>
    public override decimal? Green(decimal price)
    {
        lock (Sync)
        {
            var stake = GreenOrder(price);
            // The size and minimum checks both run on the one stake, read under the lock, so a
            // zero, negative or short stake gives null.
            return stake.Size > 0 && !BelowMinimum(stake, price) ? GreenValue(price) : null;
        }
    }

    /// <summary>
    /// The green stake, or a zero-sized one of the same side if it is below the minimum stake.
    /// </summary>
    public override StockGreenStake GreenStake(decimal price)
    {
        lock (Sync)
        {
            var stake = GreenOrder(price);
            return BelowMinimum(stake, price) ? new StockGreenStake(stake.Side, 0) : stake;
        }
    }

    /// <summary>
    /// Whether the stake is short of the market's minimum stake: a back counts its stake, a lay
    /// its liability.
    /// </summary>
    private bool BelowMinimum(StockGreenStake stake, decimal price)
    {
        // A missing stake, or a market with no minimum, is never below it.
        if (stake.Size <= 0 || Market.MinStake <= 0)
        {
            return false;
        }

        // Example: a lay of 5 at 3.0 risks 5 × 2 = 10, so it clears a minimum of 10, while a back
        // of 5 would not.
        var cost = stake.Side == StockSide.Back
            ? stake.Size
            : stake.Size * (price - 1);

        return cost < Market.MinStake;
    }

    /// <summary>
    /// Applies an order event to this runner's orders.
    /// </summary>
    public override void OrderUpdate(StockOrderUpdate orderUpdate)
    {
        // Updates for any other runner are ignored.
        if (orderUpdate.RunnerId != Id)
        {
            return;
        }

        List<StockTrade> settled = [];
        StockOrder order;
        StockOrder? transformed = null;

        lock (Sync)
        {
            // A draft placed under this custom id is replaced by the live order.
            if (orderUpdate.CustomOrderId is { } custom &&
                DicDrafts.Remove(custom, out transformed))
            {
                // The draft is voided here, but its change event is raised only after the lock is
                // released.
                transformed.SetStatus(StockOrderStatus.Void);
            }

            if (!DicOrders.TryGetValue(orderUpdate.OrderId, out order))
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

                // The order must be in the dictionary before the buffered fills are applied, so a
                // later fill for it is no longer buffered.
                DicOrders.Add(order.OrderId, order);

                // Fills reported before the order are applied to it now.
                if (DicFills.Remove(order.OrderId, out var filled))
                {
                    foreach (var fill in filled)
                    {
                        if (order.TradeUpdate(fill) is { } fillSettled)
                        {
                            Calculate(fillSettled);
                            settled.Add(fillSettled);
                        }
                    }
                }
            }

            // A null status leaves the order's current status unchanged.
            if (orderUpdate.Status is { } status)
            {
                order.SetStatus(status);
            }

            foreach (var trade in orderUpdate.Trades)
            {
                if (order.TradeUpdate(trade) is { } update)
                {
                    Calculate(update);
                    settled.Add(update);
                }
            }

            // An order event can move the exposure.
            Expect();
        }

        // Events are raised after the lock is released, in a fixed order: the draft, then the
        // order, then each settled trade.
        if (transformed is not null)
        {
            RaiseDraftChanged(transformed);
        }

        RaiseOrderChanged(order);

        foreach (var update in settled)
        {
            RaiseTradeAdded(update);
        }
    }

    /// <summary>
    /// Applies a fill to the order it belongs to.
    /// </summary>
    public override void TradeUpdate(StockFillUpdate tradeUpdate)
    {
        if (tradeUpdate.RunnerId != Id)
        {
            return;
        }

        StockOrder order;
        StockTrade settled;

        lock (Sync)
        {
            // A fill can arrive before the order event that places its order; it waits until
            // that order is known.
            if (!DicOrders.TryGetValue(tradeUpdate.OrderId, out order))
            {
                // The first early fill for an order creates its buffer; later ones append in
                // arrival order.
                if (!DicFills.TryGetValue(tradeUpdate.OrderId, out var unplaced))
                {
                    unplaced = [];
                    DicFills.Add(tradeUpdate.OrderId, unplaced);
                }

                unplaced.Add(tradeUpdate.Trade);
                return;
            }

            // A fill that settles nothing moves no exposure and raises no event.
            if (order.TradeUpdate(tradeUpdate.Trade) is not { } settled_)
            {
                return;
            }

            settled = settled_;
            Calculate(settled);
            Expect();
        }

        RaiseOrderChanged(order);
        RaiseTradeAdded(settled);
    }
}
