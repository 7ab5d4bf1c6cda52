namespace BetSx.Stock.Prices;

/// <summary>
/// SX publishes every price as a scaled percentage, where <see cref="Scale"/> stands for 100%;
/// the decimal price is the reciprocal of that percentage.
/// </summary>
internal static class SxOdds
{
    /// <summary>
    /// The value SX's percentage odds take for 100%.
    /// </summary>
    public const decimal Scale = 100_000_000_000_000_000_000M;

    /// <summary>
    /// The decimal price for an SX percentage: <see cref="Scale"/>÷<paramref name="percentageOdds"/>,
    /// rounded to six decimal places.
    /// </summary>
    /// <param name="percentageOdds">The SX price percentage; 0 and negative values price at zero.
    /// </param>
    /// <returns>The decimal odds, or zero if <paramref name="percentageOdds"/> is not positive.
    /// </returns>
    public static decimal Price(decimal percentageOdds) =>
        percentageOdds <= 0 ? 0 : Math.Round(Scale / percentageOdds, 6);
}
