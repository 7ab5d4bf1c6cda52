using GalmeLia.Replay.Exchange;
using GalmeLia.Stock.Orders;

namespace GalmeLia.Replay.Running;

/// <summary>
/// One buyer's position in one game: the shares bought back to back under a single resting order, the
/// price they averaged out at, and how the bet ended.
/// </summary>
/// <remarks>
/// A fill against the ladder is one slice of its own, so a sweep of several levels reads as one bet.
/// <para>
/// NOTE: reopening the same title after its position closed starts a second position rather than
/// topping up the first.
/// </para>
/// </remarks>
public sealed record ReplayTrade(
    string RunnerId,
    long Micros,
    decimal Shares,
    decimal EntryProbability,
    decimal Realized,
    decimal Pnl,
    decimal? Expected = null)
{
    /// <summary>Whether the position ended in profit.</summary>
    public bool IsHit => Pnl > 0;

    /// <summary>The edge the price had paid: what it won over what the odds were priced at.</summary>
    public decimal RealizedEdge => Realized - EntryProbability;
}

public static class ReplayTrades
{
    /// <summary>
    /// Every buyer's position in a settled game: the shares bought back to back under a single
    /// resting order, the price they averaged out at, and how the bet ended.
    /// </summary>
    /// <remarks>
    /// A fill against the ladder is one slice of its own, so a sweep of several levels reads as one bet.
    /// <para>
    /// NOTE: reopening the same title after its position closed starts a second position rather
    /// than topping up the first.
    /// </para>
    /// </remarks>
    public static IReadOnlyList<ReplayTrade> Of(
        HourResult result,
        IReadOnlyDictionary<string, List<decimal>>? expectedByTitle = null)
    {
        // An unsettled market has no winner to price against, so it yields no positions at all.
        var winner = result.Market.Winner;
        if (winner is null) return [];

        var open = new List<Open>();

        // Fills replay in time order so a position opens before a hedge closes it; the stable sort
        // keeps fills with equal Micros in recorded order.
        foreach (var fill in result.Fills.OrderBy(f => f.Micros))
        {
            var hit = fill.RunnerId == winner;

            if (fill.Side == StockSide.Back)
            {
                // Later fills of the same order join its latest position, so one resting order
                // sweeping several levels builds one position.
                var t = open.LastOrDefault(t => t.OrderId == fill.OrderId);
                if (t == null)
                {
                    t = new Open(fill.OrderId, fill.RunnerId, fill.Micros);
                    open.Add(t);
                }

                t.Shares += fill.Shares;
                t.Cost += fill.Size;
                t.Pnl += fill.Pnl(hit);
                continue;
            }

            // A hedge can close several of the runner's open positions at once: it closes them in the
            // order they opened, at its own price, and shares out its profit by the shares each gave up.
            var sold = fill.Shares;
            // Positions are taken oldest first; hedged shares beyond what is still open are not
            // booked anywhere.
            foreach (var t in open.Where(t => t.RunnerId == fill.RunnerId && t.Shares > t.Closed))
            {
                if (sold <= 0) break;

                var part = Math.Min(sold, t.Shares - t.Closed);
                t.Closed += part;
                t.ClosedValue += part / fill.Price;
                // The hedge's profit is split by share: giving up 4 of its 10 shares takes 40% of
                // it.
                t.Pnl += fill.Pnl(hit) * part / fill.Shares;
                sold -= part;
            }
        }

        // Counts positions per runner, so the nth position on a runner takes the nth expected
        // value listed under its title.
        var count = new Dictionary<string, int>(StringComparer.Ordinal);
        var trades = new List<ReplayTrade>(open.Count);
        foreach (var t in open)
        {
            var occurrence = count.TryGetValue(t.RunnerId, out var n) ? n : 0;
            count[t.RunnerId] = occurrence + 1;

            var title = result.Market.Runners.FirstOrDefault(r => r.Id == t.RunnerId)?.Title ?? string.Empty;
            // Expected stays null when no table is given, the title is absent or its list runs
            // short.
            decimal? expected = expectedByTitle is not null
                && expectedByTitle.TryGetValue(title, out var priced) && occurrence < priced.Count
                    ? priced[occurrence]
                    : null;

            var left = t.Shares - t.Closed;
            // Hedged shares count at their hedge value and the rest pay 1 on the winner, 0
            // otherwise: 10 shares, 4 hedged at price 2.5 for 1.6, winner gives (1.6 + 6) / 10 =
            // 0.76.
            var realized = (t.ClosedValue + left * (t.RunnerId == winner ? 1m : 0m)) / t.Shares;

            // Entry is the average cost per share, e.g. cost 5 over 10 shares is 0.5.
            trades.Add(new ReplayTrade(
                t.RunnerId, t.Micros, t.Shares, t.Cost / t.Shares, realized, t.Pnl, expected));
        }
        return trades;
    }

    /// <summary>
    /// One buyer's position being assembled from its fills — the shares it bought, what they cost,
    /// and what hedging returned.
    /// </summary>
    private sealed class Open(string orderId, string runnerId, long micros)
    {
        /// <summary>The resting order the fill came off.</summary>
        public string OrderId { get; } = orderId;

        /// <summary>The selection staked on.</summary>
        public string RunnerId { get; } = runnerId;

        /// <summary>When the first fill landed.</summary>
        public long Micros { get; } = micros;

        /// <summary>The shares bought.</summary>
        public decimal Shares { get; set; }

        /// <summary>What the shares put in cost.</summary>
        public decimal Cost { get; set; }

        /// <summary>The shares sold off by a hedge.</summary>
        public decimal Closed { get; set; }

        /// <summary>What the hedging brought back.</summary>
        public decimal ClosedValue { get; set; }

        /// <summary>The profit and loss booked against this position.</summary>
        public decimal Pnl { get; set; }
    }
}
