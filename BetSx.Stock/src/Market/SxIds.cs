namespace BetSx.Stock.Market;

/// <summary>
/// Identifier helpers for SX markets and runners.
/// </summary>
internal static class SxIds
{
    /// <summary>
    /// True if the id is an SX bet market hash: 0x followed by 64 hex digits.
    /// </summary>
    public static bool IsMarketHash(this string id)
    {
        // Example: "0x" plus 64 hex digits gives length 66. The prefix check ignores case, so "0X"
        // also passes.
        if ((!id.StartsWith("0x", StringComparison.OrdinalIgnoreCase)) || id.Length != 66)
        {
            return false;
        }

        // Digits are checked from just after the prefix, and hex letters of either case pass.
        for (var i = 2; i < id.Length; i++)
        {
            if (!Uri.IsHexDigit(id[i]))
            {
                return false;
            }
        }

        return true;
    }

    /// <summary>
    /// The runner identifier of one outcome of a binary market: the market hash with "/1"
    /// appended for the first outcome and "/2" for the second.
    /// </summary>
    /// <param name="marketId">The bet market hash of the binary market.</param>
    /// <param name="outcomeOne">True for the first outcome.</param>
    /// <returns>The runner identifier.</returns>
    public static string RunnerId(string marketId, bool outcomeOne) =>
        outcomeOne ? marketId + OutcomeOneSuffix : marketId + OutcomeTwoSuffix;

    private const string OutcomeOneSuffix = "/1";
    private const string OutcomeTwoSuffix = "/2";
}
