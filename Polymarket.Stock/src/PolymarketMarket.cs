using System.Collections.Generic;
using GalmeLia.Stock;

namespace Polymarket.Stock;

/// <summary>
/// A Polymarket market: every trade and order on a binary token is mirrored
/// onto its complement token at the flipped price, side and size, and the
/// complement's staged legs are folded into each runner's positions.
/// </summary>
public sealed class PolymarketMarket : StockMarket
{
    /// <summary>
    /// This suffix keeps a mirrored row's trade id or order key from colliding with the primary row
    /// it copies.
    /// </summary>
    private const string Twin = "~";             // marks the complement rows' ids.

    /// <summary>
    /// This is handed to each new position book as its Rate; 0 makes every fee 0.
    /// </summary>
    public decimal FeeRate { get; init; }        // Polymarket feeRate. 0 until the venue metadata carries it.

    public override StockMarketKind Kind { get { return PolyMarketNaming.Resolve(Name, EventName); } }

    public override string ShortName { get { return PolyMarketNaming.Display(Name, EventName); } }

    protected override StockPositionBook NewPositions() { return new PolymarketPositionBook { Rate = FeeRate }; }

    /// <summary>
    /// The primary row always comes first. An unknown outcome yields nothing. A price of 1 or less,
    /// a runner that is not a PolymarketRunner, or a missing complement yields the primary row
    /// alone.
    /// </summary>
    protected override IEnumerable<(StockRunner Runner, StockTrade Trade)> Spread(StockTrade trade)
    {
        StockRunner runner = Runner(trade.OutcomeId);
        if (runner == null) yield break;
        yield return (runner, trade);

        StockRunner complement = Opposite(runner, trade.Price);
        if (complement == null) yield break;
        // Size is rescaled but Shares and Fee are copied as they are. For example, Size 10 at 3
        // mirrors as Size 20 at 1.5.
        yield return (complement, new StockTrade
        {
            TradeId = trade.TradeId + Twin,
            OrderId = trade.OrderId, // the same order as the primary row; the distinguishing id is the tradeId suffix
            MarketId = trade.MarketId, OutcomeId = complement.Id, OutcomeTitle = complement.Title,
            Side = Complementary.Flip(trade.Side),
            Price = Complementary.FlipPrice(trade.Price),
            Size = Complementary.FlipSize(trade.Size, trade.Price),
            Shares = trade.Shares,
            Fee = trade.Fee, FeeKnown = trade.FeeKnown,
            IsMaker = trade.IsMaker, MatchedAt = trade.MatchedAt,
        });
    }

    /// <summary>
    /// Same shape as the trade spread, but the mirror is keyed by BetId plus the suffix while its
    /// BetId stays the original.
    /// </summary>
    protected override IEnumerable<(StockRunner Runner, string OrderId, StockOrder Order)> Spread(StockOrder order)
    {
        StockRunner runner = Runner(order.OutcomeId);
        if (runner == null) yield break;
        yield return (runner, order.BetId, order);

        StockRunner complement = Opposite(runner, order.Price);
        if (complement == null) yield break;
        // AvgPriceMatched is flipped only when above 1 and is null otherwise, because FlipPrice
        // divides by zero at 1.
        yield return (complement, order.BetId + Twin, new StockOrder
        {
            BetId = order.BetId, MarketId = order.MarketId, OutcomeId = complement.Id, OutcomeTitle = complement.Title,
            MarketName = order.MarketName, EventName = order.EventName, IconUrl = order.IconUrl, PlacedAt = order.PlacedAt, Status = order.Status,
            Side = Complementary.Flip(order.Side),
            Price = Complementary.FlipPrice(order.Price),
            Size = Complementary.FlipSize(order.Size, order.Price),
            SizeMatched = order.SizeMatched is decimal m ? Complementary.FlipSize(m, order.Price) : null,
            SizeRemaining = order.SizeRemaining is decimal rm ? Complementary.FlipSize(rm, order.Price) : null,
            SizeCancelled = order.SizeCancelled is decimal c ? Complementary.FlipSize(c, order.Price) : null,
            AvgPriceMatched = order.AvgPriceMatched is decimal ap && Complementary.CanFlip(ap) ? Complementary.FlipPrice(ap) : null,
            RejectCode = order.RejectCode, Error = order.Error,
        });
    }

    /// <summary>
    /// A position's fills trade both tokens: a NO buy at p1 and a YES sell at
    /// p2 are the same event when p1 ≈ 1 − p2. Pools the other token's staged
    /// legs in, each leg flipped back to this token's odds.
    /// </summary>
    protected override IReadOnlyList<StockPositionLeg> StagedFor(StockRunner runner)
    {
        IReadOnlyList<StockPositionLeg> own = StagedOn(runner.Id);
        // Runners with no complement id get their own staged legs back unchanged.
        if (!(runner is PolymarketRunner p) || string.IsNullOrEmpty(p.ComplementId)) return own;

        List<StockPositionLeg> folded = new(own);

        // Complement legs at a price of 1 or less are dropped, not flipped.
        foreach (StockPositionLeg leg in StagedOn(p.ComplementId))
            if (Complementary.CanFlip(leg.Price)) folded.Add(Complementary.Flip(leg));
        return folded;
    }

    /// <summary>
    /// Returns null when the price cannot flip or the runner is not a PolymarketRunner, and
    /// otherwise returns whatever Runner finds for the complement id.
    /// </summary>
    private StockRunner Opposite(StockRunner runner, decimal price)
    {
        if (!Complementary.CanFlip(price) || !(runner is PolymarketRunner p)) return null;
        return Runner(p.ComplementId);
    }
}
