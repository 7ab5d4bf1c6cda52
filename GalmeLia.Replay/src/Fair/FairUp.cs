using System;

namespace GalmeLia.Replay.Fair;

/// <summary>
/// <para>
/// The model's fair chance that a market resolves up: the case that the
/// underlying price exceeds its referenced floor at the close, under a
/// normal distribution of the log return.
/// </para>
/// <para>
/// No drift: the log return is scaled by the volatility over the time left.
/// </para>
/// </summary>
public static class FairUp
{
    /// <summary>
    /// The probability of the final price exceeding the open price.
    /// <para>
    /// <c>price</c> and <c>open</c> are the forward price and the referenced
    /// (floor) price; the series carries the forward between reads.
    /// </para>
    /// </summary>
    /// <param name="sigmaPerSqrtSecond">The volatility estimate, in return per root second.</param>
    /// <param name="secondsLeft">Time to the close. At or before it the answer is whichever side the price already settled.</param>
    /// <returns>The chance, or <see cref="double.NaN"/> for a non-positive price or open.</returns>
    public static double Probability(double price, double open, double sigmaPerSqrtSecond, double secondsLeft)
    {
        if (price <= 0 || open <= 0)
        {
            return double.NaN;
        }

        // Example: price 101, open 100, sigma 0.001 per root second and 100 seconds left. The log
        // return is 0.00995 and the spread 0.01, so the chance is Cdf(0.995), about 0.84.
        var logReturn = Math.Log(price / open);

        if (secondsLeft <= 0 || sigmaPerSqrtSecond <= 0)
        {
            // A price equal to the open counts as up.
            return logReturn >= 0 ? 1 : 0;
        }

        var spread = sigmaPerSqrtSecond * Math.Sqrt(secondsLeft);
        return Normal.Cdf(logReturn / spread);
    }
}
