/*
 * Converts a cumulative matched size and average price into one incremental trade. The trade goes
 * through the order's normal TradeUpdate path.
 */
using GalmeLia.Stock.Orders;
using GalmeLia.Stock.Stream;
using System.Globalization;

namespace Betfair.Stock.Orders
{
    public sealed class BetfairOrder : StockOrder
    {
        public StockTrade MatchedUpdate(decimal matched, decimal averagePrice, long matchedAt)
        {
            decimal before = Matched;
            // If the matched total has not grown, or the average price is not positive, there is
            // nothing new to record.
            if (matched <= before || averagePrice <= decimal.Zero) return null;

            decimal beforeAmount = AveragePrice.GetValueOrDefault() * before;
            decimal size = matched - before;
            // The increment's price is whatever makes the averages add up. For example, 10 already
            // matched at 2.0 is 20. If the total becomes 30 at 2.5, that is 75, so the new size is
            // 20 and the price is (75 - 20) / 20 = 2.75. A null AveragePrice counts as zero.
            decimal price = decimal.Round((averagePrice * matched - beforeAmount) / size, 2);
            // A derived price of 1 or less falls back to the reported average.
            if (price <= decimal.One) price = averagePrice;

            return TradeUpdate(new StockTradeUpdate
            {
                TradeId = OrderId + ":" + matched.ToString(CultureInfo.InvariantCulture),
                Side = Side,
                Price = price,
                Size = size,
                MatchedAt = matchedAt
            });
        }
    }
}
