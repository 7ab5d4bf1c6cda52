using System.Collections.Generic;

namespace GalmeLia.Replay.Fair;

/// <summary>
/// <para>
/// The volatility estimate at an instant: the sample standard deviation of the
/// one-second log returns of the price over a window ending then. The window's
/// width is the response speed.
/// </para>
/// </summary>
public sealed class RollingVolatility
{
    private readonly int _window;
    private readonly Queue<double> _returns = new();

    // The moments are held as running sums, so the sigma read is not linear
    // in the window: squares add and subtract.
    private double _sum;
    private double _sumSquares;
    private double? _last;

    /// <param name="windowSeconds">The most returns the estimate keeps. One per second, so it is also the window's width in seconds.</param>
    public RollingVolatility(int windowSeconds)
    {
        // Fewer than two returns have no sample deviation, so the width is raised to at least 2.
        _window = windowSeconds < 2 ? 2 : windowSeconds;
    }

    /// <summary>
    /// How many returns the estimate holds now.
    /// </summary>
    public int Count => _returns.Count;

    /// <summary>
    /// The current estimate: the return per root second. Zero until there are
    /// two returns to take a deviation of.
    /// </summary>
    public double Sigma
    {
        get
        {
            var n = _returns.Count;
            if (n < 2)
            {
                return 0;
            }

            var mean = _sum / n;
            // Rounding in the running sums can leave a tiny negative variance, which reads as
            // zero. Example: prices 100, 101, 100 give returns 0.00995 and -0.00995, a variance of
            // 0.000198 and a sigma of about 0.0141.
            var variance = (_sumSquares - n * mean * mean) / (n - 1);

            return variance > 0 ? System.Math.Sqrt(variance) : 0;
        }
    }

    /// <summary>
    /// Adds a price of one one-second record.
    /// <para>
    /// A return is taken between consecutive positive prices; a non-positive
    /// price is ignored.
    /// </para>
    /// </summary>
    public void Add(double price)
    {
        if (price <= 0)
        {
            return;
        }

        // The first positive price only sets the base, so Count trails the prices added by one.
        if (_last is { } last)
        {
            var log = System.Math.Log(price / last);

            _returns.Enqueue(log);
            _sum += log;
            _sumSquares += log * log;

            // The oldest return leaves and its sums are undone, so Count never exceeds the window.
            if (_returns.Count > _window)
            {
                var dropped = _returns.Dequeue();
                _sum -= dropped;
                _sumSquares -= dropped * dropped;
            }
        }

        _last = price;
    }
}
