using System;

namespace GalmeLia.Replay.Fair;

/// <summary>
/// The standard normal distribution function.
/// </summary>
public static class Normal
{
    /// <summary>
    /// The standard normal distribution function, through a polynomial
    /// approximation of the error function with error below 1.5e-7.
    /// </summary>
    public static double Cdf(double x)
    {
        if (double.IsPositiveInfinity(x))
        {
            return 1;
        }

        if (double.IsNegativeInfinity(x))
        {
            return 0;
        }

        return 0.5 * (1 + Erf(x / Math.Sqrt(2)));
    }

    private static double Erf(double x)
    {
        // The fit holds for non-negative x, and odd symmetry gives the negative side. Zero gives
        // 0, so Cdf(0) is 0.5. A NaN makes Math.Sign throw ArithmeticException.
        var sign = Math.Sign(x);
        x = Math.Abs(x);

        var t = 1 / (1 + 0.3275911 * x);
        var poly = t * (0.254829592 + t * (-0.284496736 + t * (1.421413741 + t * (-1.453152027 + t * 1.061405429))));

        return sign * (1 - poly * Math.Exp(-x * x));
    }
}
