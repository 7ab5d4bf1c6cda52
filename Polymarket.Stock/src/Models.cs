using Polymarket.Net.Api;
using GalmeLia.Stock;

namespace Polymarket.Stock;

/// <summary>One category from the Polymarket category listing.</summary>
public sealed record PolyCategory(string Id, string Slug, string Name);

/// <summary>Fee/terms snapshot of a market, extracted from a
/// GammaMarket's FeesEnabled and per-market FeeSchedule. A null
/// FeeSchedule still yields IsKnown=true.</summary>
public readonly record struct MarketTerms(
    decimal FeeRate,
    bool TakerOnly,
    decimal RebateRate,
    bool IsKnown)
{
    /// <summary>Terms of a market whose fee shape is not known.</summary>
    public static readonly MarketTerms Unknown = new(0, true, 0, false);

    public static MarketTerms From(GammaMarket m)
    {
        // Fee applies only when FeesEnabled is explicitly true. A null flag, schedule or rate all
        // give 0, so a zero FeeRate cannot tell disabled fees from a missing rate.
        var fee = m.FeesEnabled == true ? m.FeeSchedule?.Rate ?? 0 : 0;
        // TakerOnly: a null schedule or a null TakerOnly counts as
        // taker-only; only an explicit false clears it.
        var takerOnly = m.FeeSchedule?.TakerOnly != false;
        // The rebate is read whatever FeesEnabled says, so a market with fees off can still carry
        // a nonzero RebateRate.
        var rebate = m.FeeSchedule?.RebateRate ?? 0;
        // Any parsed market counts as known, even with every fee field null; only Unknown has
        // IsKnown false.
        return new MarketTerms(fee, takerOnly, rebate, IsKnown: true);
    }
}

/// <summary>One matched execution.</summary>
public sealed record PolyFill
{
    public required string TradeId { get; init; }
    public string? OrderId { get; init; }
    public required string MarketId { get; init; }
    public string? OutcomeId { get; init; }
    public string? OutcomeTitle { get; init; }
    public StockSide Side { get; init; }
    public decimal Price { get; init; }
    /// <summary>USDC notional paid or received.</summary>
    public decimal Size { get; init; }
    public decimal Shares { get; init; }
    public decimal Fee { get; init; }
    /// <summary>Declared-vs-unknown, orthogonal to Fee being zero.</summary>
    public bool FeeKnown { get; init; } = true;
    /// <summary>Whether this fill was on the maker side.</summary>
    public bool IsMaker { get; init; }
    /// <summary>When the match happened.</summary>
    public DateTimeOffset? MatchedAt { get; init; }

    /// <summary>
    /// Copies every field one to one, including FeeKnown, so an undeclared fee stays distinct from
    /// a zero fee.
    /// </summary>
    public StockTrade ToTrade() => new()
    {
        TradeId = TradeId,
        OrderId = OrderId,
        MarketId = MarketId,
        OutcomeId = OutcomeId,
        OutcomeTitle = OutcomeTitle,
        Side = Side,
        Price = Price,
        Size = Size,
        Shares = Shares,
        Fee = Fee,
        FeeKnown = FeeKnown,
        IsMaker = IsMaker,
        MatchedAt = MatchedAt,
    };

    /// <summary>Per-order leg shape of this fill.</summary>
    public StockOrderTrade ToLeg() => new()
    {
        TradeId = TradeId,
        Side = Side,
        Price = Price,
        Size = Size,
        Fee = Fee,
        FeeKnown = FeeKnown,
        IsMaker = IsMaker,
        MatchedAt = MatchedAt,
    };
}
