namespace GalmeLia.Replay.Fair;

/// <summary>
/// <para>
/// The candidate fair-up series: the probability of each one-second point from
/// the referenced floor price, over a market's window.
/// </para>
/// <para>
/// One price per second: the volatility estimate is taken over one-second
/// returns, and the series reports one point per second of the market.
/// </para>
/// </summary>
public static class FairSeries
{
    /// <summary>
    /// The width of the volatility window, in seconds.
    /// </summary>
    public const int DefaultWindowSeconds = 900;

    /// <summary>
    /// Below this many returns the volatility estimate is not reported: less
    /// than a minute of one-second returns says nothing about a volatility
    /// that has to price the next final minute.
    /// </summary>
    public const int MinReturns = 60;

    /// <summary>
    /// The reference price at a market's open: the price at the open second,
    /// else the latest price at or before it within the window.
    /// </summary>
    /// <returns>The reference, or null if the window has no reading.</returns>
    public static double? OpenPrice(
        IReadOnlyDictionary<long, double> lastPriceBySecond,
        long start,
        int windowSeconds = DefaultWindowSeconds)
    {
        // Inclusive at both ends: the loop looks back windowSeconds + 1 seconds, from start down
        // to start - windowSeconds.
        for (var s = start; s >= start - windowSeconds; s--)
        {
            if (lastPriceBySecond.TryGetValue(s, out var price))
            {
                return price;
            }
        }

        return null;
    }

    /// <summary>
    /// Builds the candidate series. Seconds with no price yet contribute
    /// nothing to volatility; a second with no price of its own carries the
    /// previous second's forward.
    /// </summary>
    /// <param name="lastPriceBySecond">The last price at or before each whole second.</param>
    /// <param name="start">The market's open, in seconds.</param>
    /// <param name="end">The market's close, in seconds. Points from <paramref name="start"/> to just before it are reported.</param>
    /// <param name="windowSeconds">Volatility window width, in seconds. <see cref="DefaultWindowSeconds"/>.</param>
    public static IReadOnlyList<(long Second, double FairUp)> Build(
        IReadOnlyDictionary<long, double> lastPriceBySecond,
        long start,
        long end,
        int windowSeconds = DefaultWindowSeconds)
    {
        var vol = new RollingVolatility(windowSeconds);
        // Room for one point per second, and zero when end is at or before start.
        var series = new List<(long, double)>((int)Math.Max(0, end - start));
        double? forward = null;
        double? open = null;

        // Starts a full window before the open, so the volatility estimate is warm when points
        // begin.
        for (var s = start - windowSeconds; s < end; s++)
        {
            if (lastPriceBySecond.TryGetValue(s, out var price))
            {
                forward = price;
            }

            if (forward is null)
            {
                continue; // nothing known before this instant
            }

            // A carried-forward second adds a return of zero, so quiet spells lower the estimate.
            vol.Add(forward.Value);

            if (s < start)
            {
                continue; // warming the window before the market opens
            }

            // The reference is read at the opening instant.
            if (s == start)
            {
                open = forward;
            }

            // With no price at or before the open, no reference can be set later, so the series is
            // empty even if prices follow.
            if (open is null)
            {
                break;
            }

            // 60 returns need 61 prices. Seconds before that are left out rather than reported
            // with a thin estimate.
            if (vol.Count < MinReturns)
            {
                continue;
            }

            // secondsLeft is at least 1 here, since s stays below end.
            series.Add((s, FairUp.Probability(forward.Value, open.Value, vol.Sigma, end - s)));
        }

        return series;
    }
}
