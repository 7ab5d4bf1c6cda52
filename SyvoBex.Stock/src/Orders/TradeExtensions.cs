using GalmeLia.Stock.Orders;
using GalmeLia.Stock.Stream;

namespace SyvoBex.Stock.Orders;

internal static class TradeExtensions
{
    /// <summary>
    /// The API trade as a Stock G's update, with its vocabulary translated
    /// and null where it carries no id or time.
    /// </summary>
    public static StockTradeUpdate? ToTradeUpdate(this SyvoBex.Net.Api.Trade t)
    {
        // A trade with no id or time is dropped. A missing price or stake becomes 0 and the trade
        // is kept.
        if (t.Id is not { Length: > 0 } id || t.CreatedAt is not { } matchedAt) return null;

        return new StockTradeUpdate
        {
            TradeId = id,
            Side = t.Side.ToStockSide(),
            Price = t.Price ?? 0m,
            Size = t.Stake ?? 0m,
            MatchedAt = matchedAt.ToUnixTimeMilliseconds(),
        };
    }

    /// <summary>
    /// A stream order frame's leg as a Stock G's update, with its vocabulary
    /// translated and null where it carries no id or time.
    /// </summary>
    public static StockTradeUpdate? ToTradeUpdate(this Stock.Stream.OrderTradeLeg leg)
    {
        // A null side reaches FromStream, where string.Equals with null is false, so it reads as
        // Back.
        if (leg.TradeId is not { Length: > 0 } id || leg.CreatedAt is not { } matchedAt) return null;

        return new StockTradeUpdate
        {
            TradeId = id,
            Side = BetDexSides.FromStream(leg.Side!),
            Price = leg.Price ?? 0m,
            Size = leg.Stake ?? 0m,
            MatchedAt = matchedAt.ToUnixTimeMilliseconds(),
        };
    }
}
