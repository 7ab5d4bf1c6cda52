using Polymarket.Net.Orders;
using GalmeLia.Stock;
namespace Polymarket.Stock;
/// <summary>
/// Helpers that turn a Polymarket <i>trade</i> into a fill: the account side, the fee at the current tariff, the
/// stake and the decimal odds.
/// </summary>
public static class PolyFills
{
    /// <summary>
    /// The <b>account</b> side of a fill.
    /// Anything that is not literally <c>SELL</c> is a <see cref="StockSide.Buy"/>.
    /// </summary>
    public static StockSide SideOf(string raw)
        => string.Equals(raw, "SELL", StringComparison.OrdinalIgnoreCase)
            ? StockSide.Sell
            : StockSide.Buy;

    /// <summary>
    /// What this fill cost, at the current tariff:
    /// <c>fee = C × feeRate × p × (1 − p)</c>, rounded to the cent, where <c>C</c> is the share count.
    /// <para>
    /// The fee is zero for a maker when the market charges only takers. It is also zero when the rate or the share
    /// count is not positive, or when the price lies outside (0, 1).
    /// </para>
    /// </summary>
    public static decimal Fee(MarketTerms terms, bool weAreTaker, decimal shares, decimal prob)
    {
        // A maker on a taker-only market pays nothing; in every other case the market's FeeRate
        // applies to both sides.
        decimal rate = terms.TakerOnly && !weAreTaker ? 0m : terms.FeeRate;
        // The p × (1 − p) factor peaks at p = 0.5 and shrinks toward the edges. Example: 100
        // shares at rate 0.02 and p = 0.5 give 100 × 0.02 × 0.25 = 0.50; at p = 0.9 they give 100
        // × 0.02 × 0.09 = 0.18. Prices at 0 or 1 or beyond return zero rather than a negative or
        // empty fee.
        return rate <= 0 || shares <= 0 || prob <= 0 || prob >= 1
            ? 0m
            : decimal.Round(shares * rate * prob * (1 - prob), 2);
    }

    /// <summary>
    /// One executed trade, read against one outcome.
    /// <para>
    /// <see cref="PolyFill.Price"/> is the decimal odds of the price. <see cref="PolyFill.Size"/> is the stake that
    /// <see cref="PolyStake.Stake"/> works out from the shares and the price.
    /// </para>
    /// </summary>
    public static PolyFill Make(
        string? tradeId,
        string? orderId,
        string marketId,
        string outcomeId,
        string outcomeTitle,
        string rawSide,
        decimal prob,
        decimal shares,
        bool weAreTaker,
        MarketTerms terms,
        DateTimeOffset? matchedAt)
        => new()
        {
            TradeId = tradeId,
            OrderId = orderId,
            MarketId = marketId,
            OutcomeId = outcomeId,
            OutcomeTitle = outcomeTitle,
            Side = SideOf(rawSide),
            Price = Odds(prob),
            Size = PolyStake.Stake(shares, prob),
            Shares = shares,
            Fee = Fee(terms, weAreTaker, shares, prob),
            FeeKnown = terms.IsKnown,
            IsMaker = !weAreTaker,
            MatchedAt = matchedAt
        };

    /// <summary>Decimal odds for a probability: <c>1 / P</c> to six places, or zero outside (0, 1).</summary>
    public static decimal Odds(decimal prob)
        => prob is > 0 and < 1
            ? Math.Round(1m / prob, 6)
            : 0m;
}
