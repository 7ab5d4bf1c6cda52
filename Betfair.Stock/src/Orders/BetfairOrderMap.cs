/*
 * Maps between stock-side and Betfair API or stream values. It builds and parses composite runner
 * ids, and turns both current-order summaries and streamed unmatched orders into StockOrderUpdate
 * values for BetfairRunner. Both converters return null when the order id or placement time is
 * missing.
 */
using GalmeLia.Stock.Orders;
using GalmeLia.Stock.Stream;
using Betfair.Net.Api.Enums;
using Betfair.Net.Api.Orders;
using Betfair.Stock.Stream;
using Betfair.Stock.Stream.Enums;
using System.Globalization;

namespace Betfair.Stock.Orders
{
    public static class BetfairOrderMap
    {
        public static BetfairSide Side(StockSide side)
        {
            // Any side other than Back becomes Lay.
            return side == StockSide.Back ? BetfairSide.Back : BetfairSide.Lay;
        }

        public static StockSide Side(BetfairSide? side)
        {
            // Only Lay maps to Lay. Null or any other value becomes Back.
            return side == BetfairSide.Lay ? StockSide.Lay : StockSide.Back;
        }

        public static StockSide Side(BetfairStreamSide? side)
        {
            return side == BetfairStreamSide.Lay ? StockSide.Lay : StockSide.Back;
        }

        public static BetfairPersistence Persistence(bool keepInPlay)
        {
            return keepInPlay ? BetfairPersistence.Persist : BetfairPersistence.Lapse;
        }

        public static string RunnerId(string marketId, long selectionId)
        {
            return marketId + "/" + selectionId.ToString(CultureInfo.InvariantCulture);
        }

        public static bool TryParseRunner(string runnerId, out string marketId, out long selectionId)
        {
            marketId = string.Empty;
            selectionId = 0L;

            // The last slash is used, so a market id that contains '/' still parses. A null id, no
            // slash, or a slash at the start all fail.
            int slash = runnerId?.LastIndexOf('/') ?? -1;
            if (slash <= 0) return false;

            // The market id is set even when the selection part fails to parse afterwards. On
            // failure from the check above, the outputs are an empty string and 0.
            marketId = runnerId.Substring(0, slash);
            return long.TryParse(runnerId.Substring(slash + 1), NumberStyles.Integer, CultureInfo.InvariantCulture, out selectionId);
        }

        /// <summary>
        /// The checks run in order, so any matched amount wins over voiding. For example, a
        /// complete order of size 10 with nothing matched is Cancelled when 10 is voided, but
        /// Inactive when only 4 is voided. A zero void never cancels, even at size 0.
        /// </summary>
        public static StockOrderStatus Status(bool complete, decimal size, decimal matched, decimal voided)
        {
            if (!complete) return StockOrderStatus.Pending;
            if (matched > decimal.Zero) return StockOrderStatus.Matched;
            if (voided > decimal.Zero && voided >= size) return StockOrderStatus.Cancelled;

            return StockOrderStatus.Inactive;
        }

        /// <summary>
        /// The market id is required here because the runner id is built from it. Missing size,
        /// matched and remaining amounts become zero. Average price and match time stay null when
        /// absent.
        /// </summary>
        public static StockOrderUpdate ToOrderUpdate(CurrentOrderSummary o)
        {
            string orderId = o.BetId;
            string marketId = o.MarketId;
            if (string.IsNullOrEmpty(orderId) || string.IsNullOrEmpty(marketId) || o.PlacedDate == null) return null;

            decimal size = o.PriceSize?.Size ?? decimal.Zero;
            decimal matched = o.SizeMatched.GetValueOrDefault();

            return new StockOrderUpdate
            {
                OrderId = orderId,
                CustomOrderId = o.CustomerOrderRef,
                MarketId = marketId,
                RunnerId = RunnerId(marketId, o.SelectionId),
                Side = Side(o.Side),
                Status = Status(o.Status == BetfairOrderStatus.ExecutionComplete, size, matched, o.SizeVoided.GetValueOrDefault()),
                Price = o.PriceSize?.Price ?? decimal.Zero,
                Size = size,
                PlacedAt = o.PlacedDate.Value.ToUnixTimeMilliseconds(),
                SizeRemaining = o.SizeRemaining.GetValueOrDefault(),
                Matched = matched,
                AveragePrice = o.AveragePriceMatched,
                MatchedAt = o.MatchedDate?.ToUnixTimeMilliseconds()
            };
        }

        /// <summary>
        /// In the stream form, the market, the selection and the match time come from the caller.
        /// The order carries only its own fields.
        /// </summary>
        public static StockOrderUpdate ToOrderUpdate(UnmatchedOrder o, string marketId, long selectionId, long? matchedAt)
        {
            string orderId = o.Id;
            long? placedAt = o.Pd;
            if (string.IsNullOrEmpty(orderId) || placedAt == null) return null;

            return new StockOrderUpdate
            {
                OrderId = orderId,
                CustomOrderId = o.Rfo,
                MarketId = marketId,
                RunnerId = RunnerId(marketId, selectionId),
                Side = Side(o.Side),
                Status = Status(o.Status == BetfairStreamOrderStatus.ExecutionComplete, o.S, o.Sm.GetValueOrDefault(), o.Sv.GetValueOrDefault()),
                Price = o.P,
                Size = o.S,
                PlacedAt = placedAt.Value,
                SizeRemaining = o.Sr.GetValueOrDefault(),
                Matched = o.Sm,
                AveragePrice = o.Avp,
                MatchedAt = matchedAt
            };
        }
    }
}
