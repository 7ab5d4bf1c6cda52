/*
 * Models a market whose runners come in complementary pairs. Every trade or order on a runner is
 * also yielded, mirrored, for the runner named by its ComplementId, and staged legs on that
 * complement are folded in the same way. Mirroring goes through Complementary and is skipped when
 * the price fails Complementary.CanFlip. The market kind and display name come from the title via
 * PolyMarketNaming, and fees come from PolymarketPositionBook.
 */
using GalmeLia.Stock.Account;
using GalmeLia.Stock.Markets;
using GalmeLia.Stock.Orders;
using GalmeLia.Stock.Positions;

namespace Polymarket.Stock.Market;

public sealed class PolymarketMarket : StockMarket
{
    /// <summary>Taker-fee rate for the category.</summary>
    public decimal FeeRate { get; init; }

    /// <summary>
    /// Suffix that marks mirrored ids, so a twin's trade id or order key differs from its source's.
    /// </summary>
    const string Twin = "~";

    /// <summary>
    /// Recomputed on every read. For example, Name "Man City vs Man United: O/U 2.5" under that
    /// event drops the echoing segment, keeps "O/U 2.5" and resolves to OverUnder.
    /// </summary>
    public override StockMarketKind Kind => PolyMarketNaming.Resolve(Name, EventName);
    public override string ShortName => PolyMarketNaming.Display(Name, EventName);

    /// <summary>
    /// Fee example: FeeRate 0.02, odds 2 and 100 shares give 100 x 0.02 x 0.5 x 0.5 = 0.5.
    /// </summary>
    protected override StockPositionBook NewPositions() => new PolymarketPositionBook { Rate = FeeRate };
 
    protected override IEnumerable<(StockRunner, StockTrade)> Spread(StockTrade trade)
    {
        var runner = Runner(trade.RunnerId);
        if (runner == null) yield break;
        yield return (runner, trade);
        var twin = Opposite(runner, trade.Price);
        if (twin == null) yield break;
        // Shares, Fee, FeeKnown and IsMaker are copied unchanged; only side, price and size are
        // mirrored.
        yield return (twin, new StockTrade
        {
            TradeId = trade.TradeId + Twin, OrderId = trade.OrderId,
            MarketId = trade.MarketId, RunnerId = twin.Id, OutcomeTitle = twin.Title,
            Side = Complementary.Flip(trade.Side), Price = Complementary.FlipPrice(trade.Price),
            Size = Complementary.FlipSize(trade.Size, trade.Price), Shares = trade.Shares, Fee = trade.Fee, FeeKnown = trade.FeeKnown,
            IsMaker = trade.IsMaker, MatchedAt = trade.MatchedAt,
        });
    }

    protected override IEnumerable<(StockRunner, string, StockOrder)> Spread(StockOrder order)
    {
        var runner = Runner(order.RunnerId);
        if (runner == null) yield break;
        yield return (runner, order.BetId, order);
        var twin = Opposite(runner, order.Price);
        if (twin == null) yield break;
        // The twin keeps the source BetId and only its key carries the suffix. Null sizes stay
        // null, and an average price that fails CanFlip becomes null.
        yield return (twin, order.BetId + Twin, new StockOrder
        {
            BetId = order.BetId, MarketId = order.MarketId, RunnerId = twin.Id, OutcomeTitle = twin.Title,
            MarketName = order.MarketName, EventName = order.EventName, IconUrl = order.IconUrl,
            PlacedAt = order.PlacedAt, Status = order.Status,
            Side = Complementary.Flip(order.Side), Price = Complementary.FlipPrice(order.Price), Size = Complementary.FlipSize(order.Size, order.Price),
            SizeMatched = order.SizeMatched is { } m ? Complementary.FlipSize(m, order.Price) : null,
            SizeRemaining = order.SizeRemaining is { } r ? Complementary.FlipSize(r, order.Price) : null,
            SizeCancelled = order.SizeCancelled is { } c ? Complementary.FlipSize(c, order.Price) : null,
            AvgPriceMatched = order.AvgPriceMatched is { } a && Complementary.CanFlip(a) ? Complementary.FlipPrice(a) : null,
            RejectCode = order.RejectCode, Error = order.Error,
        });
    }

    /// <summary>The runner's own staged legs plus its complement's, complemented.</summary>
    protected override IReadOnlyList<StockPositionLeg> StagedFor(StockRunner runner)
    {
        var own = StagedOn(runner.Id);
        // Without a non-empty ComplementId, the runner's own list is returned as is rather than
        // copied.
        if (runner is not PolymarketRunner { ComplementId: { Length: > 0 } comp }) return own;
        var merged = new List<StockPositionLeg>(own);
        // Complement legs whose price fails CanFlip are dropped instead of mirrored.
        foreach (var leg in StagedOn(comp)) if (Complementary.CanFlip(leg.Price)) merged.Add(Complementary.Flip(leg));
        return merged;
    }

    StockRunner? Opposite(StockRunner runner, decimal price) =>
        Complementary.CanFlip(price) && runner is PolymarketRunner p
            ? Runner(p.ComplementId) : null;
}
