using Polymarket.Net.Api.Enums;
using Polymarket.Stock.Market;
using Polymarket.Stock.Orders;
using Polymarket.Stock.Stream;
using GalmeLia.Stock.Orders;
using GalmeLia.Stock.Stream;

namespace Polymarket.Stock.Trades;

/// <summary>
/// Polymarket "my trade" internal type.
/// One record is one fill
/// - <see cref="ToTrade"/> and <see cref="ToLeg"/> turn it into a
/// <see cref="StockTrade"/> or a <see cref="StockTradeUpdate"/> (one leg)
/// </summary>
/// <remarks>
/// Price is the odds converted from the fill probability
/// Size is the cost of the fill (probability times shares), Shares is the share count
/// Fee is derived and estimated from the market terms
/// </remarks>
public sealed record PolyFill
{
    public required string TradeId { get; init; }
    public string? OrderId { get; init; }
    public required string MarketId { get; init; }
    public string? RunnerId { get; init; }
    public string? OutcomeTitle { get; init; }
    public StockSide Side { get; init; }
    /// <summary>
    /// price
    /// </summary>
    public decimal Price { get; init; }
    /// <summary>
    /// cost of shares traded
    /// </summary>
    public decimal Size { get; init; }
    /// <summary>
    /// number of shares traded
    /// </summary>
    public decimal Shares { get; init; }
    public decimal Fee { get; init; }
    /// <summary>
    /// Defaults to true, so a fill built without Make counts its Fee as known.
    /// </summary>
    public bool FeeKnown { get; init; } = true;
    public bool IsMaker { get; init; }
    public DateTimeOffset? MatchedAt { get; init; }

    /// <summary>
    /// the fill as a stock trade; null without a match time, an order id or a runner id
    /// </summary>
   public GalmeLia.Stock.Account.StockTrade? ToTrade()
    {
        // A fill missing any of these three gives no trade at all rather than a partial one.
        if (MatchedAt == null ||
            string.IsNullOrEmpty(OrderId) ||
            string.IsNullOrEmpty(RunnerId))
            return null;
        
        var time = MatchedAt.Value;
        // FeeKnown goes out with the fee, so an estimate from unknown market terms is not taken as
        // real.
        return new GalmeLia.Stock.Account.StockTrade
        {
            TradeId = TradeId,
            OrderId = OrderId,
            MarketId = MarketId,
            RunnerId = RunnerId,
            OutcomeTitle = OutcomeTitle,
            Side = Side,
            Price = Price,
            Size = Size,
            Shares = Shares,
            Fee = Fee,
            FeeKnown = FeeKnown,
            IsMaker = IsMaker,
            MatchedAt = time
        };
    }

    /// <summary>
    /// the fill as one leg of a trade update; null without a match time
    /// </summary>
    public StockTradeUpdate? ToLeg()
     {
         // A leg needs only the match time; the order and runner ids are not carried, so their
         // absence does not matter here.
         if (MatchedAt == null)
             return null;
         
         return new StockTradeUpdate
         {
             TradeId = TradeId,
             Side = Side,
             Price = Price,
             Size = Size,
             Fee = FeeKnown ? Fee : null,
             IsMaker = IsMaker,
             MatchedAt = MatchedAt.Value.ToUnixTimeMilliseconds()
         };
     }
};
/// <summary>
/// Fee-model helpers
/// fee = shares times rate times p times (1 minus p), rounded to two places;
/// on taker-only markets a maker pays nothing
/// </summary>
public static class PolyFills
{
    public static decimal Fee(MarketTerms terms, bool weAreTaker,
        decimal shares, decimal prob) {
        // Only a maker on a taker-only market gets a zero rate; a taker always pays the market
        // rate.
        var rate = terms.TakerOnly && !weAreTaker ? 0m : terms.FeeRate;
        // A non-positive rate or share count, or a probability at or beyond 0 or 1, gives no fee
        // instead of a zero or negative p(1 - p).
        if (rate <= 0 || shares <= 0 || prob is <= 0 or >= 1)
            return 0m;
        // Example: 100 shares, rate 0.02, p 0.4 gives 100 × 0.02 × 0.4 × 0.6 = 0.48; decimal.Round
        // rounds halves to even, so 0.125 becomes 0.12.
        return decimal.Round(shares * rate * prob * (1m - prob), 2);
    }

    /// <summary>
    /// Size is the cost: 50 shares at probability 0.3 give Size 15. Price falls back to 0 when
    /// FromProb returns null.
    /// </summary>
    public static PolyFill Make(string tradeId, string? orderId, string marketId,
        string? runnerId, string? outcomeTitle, PolySide side, decimal prob,
        decimal shares, bool weAreTaker, MarketTerms terms, DateTimeOffset? matchedAt) =>
        new()
        {
            TradeId = tradeId,
            OrderId = orderId,
            MarketId = marketId,
            RunnerId = runnerId,
            OutcomeTitle = outcomeTitle,
            Side = side.ToStockSide(),
            Price = PolyOdds.FromProb(prob) ?? 0m,
            Size = shares * prob,
            Shares = shares,
            Fee = Fee(terms, weAreTaker, shares, prob),
            FeeKnown = terms.IsKnown,
            IsMaker = !weAreTaker,
            MatchedAt = matchedAt
        };
}
