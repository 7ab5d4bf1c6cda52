/*
 * Adapts Betfair markets and runners to the stock model. BetfairMarketStates reduces the API
 * market status to the three stock states. BetfairRunner takes order snapshots, restored orders
 * and single fills for its own runner id. It merges them into the shared DicOrders and DicDrafts
 * tables under the Sync lock. A fill that arrives before its order is held in DicFills and
 * replayed when OrderUpdate first creates that order. Events are raised only after the lock is
 * released, so handlers run without Sync held.
 */
using GalmeLia.Stock.Markets;
using GalmeLia.Stock.Orders;
using GalmeLia.Stock.Stream;
using Betfair.Net.Api.Enums;
using Betfair.Stock.Orders;
using System.Collections.Generic;

namespace Betfair.Stock.Market
{
    public sealed class BetfairMarket : StockMarket
    {
        public BetfairMarket(BetfairEvent stockEvent) : base(stockEvent)
        {
        }
    }

    internal static class BetfairMarketStates
    {
        /// <summary>
        /// Open and Suspended map one to one. Any other status, including a null status, is treated
        /// as Closed.
        /// </summary>
        public static StockMarketState Of(BetfairMarketStatus? status)
        {
            return status switch
            {
                BetfairMarketStatus.Open => StockMarketState.Open,
                BetfairMarketStatus.Suspended => StockMarketState.Suspended,
                _ => StockMarketState.Closed
            };
        }
    }

    public sealed class BetfairRunner : StockRunner
    {
        public BetfairRunner(BetfairMarket market) : base(market)
        {
        }

        /// <summary>
        /// Only OrderUpdate retires drafts and drains buffered fills. Trades are collected in a
        /// local list while the lock is held and published afterwards, in this order: draft, order,
        /// then trades.
        /// </summary>
        public override void OrderUpdate(StockOrderUpdate orderUpdate)
        {
            if (orderUpdate.RunnerId != Id) return;

            List<StockTrade> trades = new List<StockTrade>();
            BetfairOrder order;
            StockOrder draft = null;
            lock (Sync)
            {
                // A draft is keyed by its custom order id. Once the real order for it is reported,
                // the draft is removed and marked Inactive, so it is not tracked twice.
                if (orderUpdate.CustomOrderId != null && DicDrafts.Remove(orderUpdate.CustomOrderId, out draft))
                {
                    draft.SetStatus(StockOrderStatus.Inactive);
                }

                if (!DicOrders.TryGetValue(orderUpdate.OrderId, out StockOrder current))
                {
                    order = new BetfairOrder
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
                    // These fills came through TradeUpdate before this order id was known. They
                    // are replayed in arrival order, and each one that yields a trade is priced
                    // with Calculate like a live fill.
                    if (DicFills.Remove(order.OrderId, out List<StockTradeUpdate> fills))
                    {
                        foreach (StockTradeUpdate fill in fills)
                        {
                            StockTrade replay = order.TradeUpdate(fill);
                            // A null result from TradeUpdate means the fill produced no new trade,
                            // so it is neither calculated nor raised.
                            if (replay == null) continue;
                            Calculate(replay);
                            trades.Add(replay);
                        }
                    }
                }
                else
                {
                    order = (BetfairOrder)current;
                }

                // Status is changed only when the update carries one. A null status leaves the
                // current status as it is.
                if (orderUpdate.Status is { } status) order.SetStatus(status);
                foreach (StockTradeUpdate trade in orderUpdate.Trades)
                {
                    StockTrade update = order.TradeUpdate(trade);
                    if (update == null) continue;
                    Calculate(update);
                    trades.Add(update);
                }

                // This is the aggregate path. It runs only when the cumulative matched size, the
                // average price and the matched time are all present. MatchedUpdate derives the
                // trade that individual fills have not yet accounted for.
                if (orderUpdate.Matched is { } matched && orderUpdate.AveragePrice is { } averagePrice && orderUpdate.MatchedAt is { } matchedAt)
                {
                    StockTrade update = order.MatchedUpdate(matched, averagePrice, matchedAt);
                    if (update != null)
                    {
                        Calculate(update);
                        trades.Add(update);
                    }
                }

                Expect();
            }

            // The draft is non-null only if one was removed above.
            if (draft != null) RaiseDraftChanged(draft);
            RaiseOrderChanged(order);
            foreach (StockTrade trade in trades) RaiseTradeAdded(trade);
        }

        /// <summary>
        /// Works like OrderUpdate, with three differences. It does not touch drafts, it does not
        /// replay DicFills, and it does not copy CustomOrderId onto a newly created order.
        /// </summary>
        public override void OrderRestore(StockOrderUpdate orderUpdate)
        {
            if (orderUpdate.RunnerId != Id) return;

            List<StockTrade> trades = new List<StockTrade>();
            BetfairOrder order;
            lock (Sync)
            {
                if (!DicOrders.TryGetValue(orderUpdate.OrderId, out StockOrder current))
                {
                    order = new BetfairOrder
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
                {
                    order = (BetfairOrder)current;
                }

                if (orderUpdate.Status is { } status) order.SetStatus(status);
                foreach (StockTradeUpdate trade in orderUpdate.Trades)
                {
                    StockTrade update = order.TradeUpdate(trade);
                    if (update == null) continue;
                    Calculate(update);
                    trades.Add(update);
                }

                if (orderUpdate.Matched is { } matched && orderUpdate.AveragePrice is { } averagePrice && orderUpdate.MatchedAt is { } matchedAt)
                {
                    StockTrade update = order.MatchedUpdate(matched, averagePrice, matchedAt);
                    if (update != null)
                    {
                        Calculate(update);
                        trades.Add(update);
                    }
                }

                Expect();
            }

            RaiseOrderChanged(order);
            foreach (StockTrade trade in trades) RaiseTradeAdded(trade);
        }

        /// <summary>
        /// A fill for an order that is not yet known is buffered per order id in DicFills, and no
        /// event is raised. OrderUpdate applies it later.
        /// </summary>
        public override void TradeUpdate(StockFillUpdate tradeUpdate)
        {
            if (tradeUpdate.RunnerId != Id) return;

            StockOrder order;
            StockTrade trade;
            lock (Sync)
            {
                if (!DicOrders.TryGetValue(tradeUpdate.OrderId, out order))
                {
                    if (!DicFills.TryGetValue(tradeUpdate.OrderId, out List<StockTradeUpdate> fills))
                    {
                        fills = new List<StockTradeUpdate>();
                        DicFills.Add(tradeUpdate.OrderId, fills);
                    }

                    fills.Add(tradeUpdate.Trade);
                    // Returning here still releases the lock. Nothing is calculated or raised for
                    // a buffered fill.
                    return;
                }

                trade = order.TradeUpdate(tradeUpdate.Trade);
                // If the order yields no trade for this fill, Expect and both events are skipped.
                if (trade == null) return;
                Calculate(trade);
                Expect();
            }

            RaiseOrderChanged(order);
            RaiseTradeAdded(trade);
        }
    }
}
