namespace Betfair.Stock.Prices;

/// <summary>
/// At any rate other than 1, amounts round to 2 places half-to-even: 10 × 1.1725 = 11.725 gives
/// 11.72.
/// </summary>
internal static class BetfairCurrency
{
    /// <summary>Converts GBP feed amounts to the settlement currency; identity at par, so the
    /// common GBP path pays no rounding.</summary>
    public static decimal Convert(decimal gbp, decimal rate) =>
        rate == 1m ? gbp : decimal.Round(gbp * rate, 2);
}
