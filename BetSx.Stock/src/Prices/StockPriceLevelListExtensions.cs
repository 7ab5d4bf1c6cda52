using GalmeLia.Stock.Stream;

namespace BetSx.Stock.Prices;

/// <summary>
/// List helpers for <see cref="StockPriceLevel"/>.
/// </summary>
internal static class StockPriceLevelListExtensions
{
    /// <summary>
    /// Appends a zero-priced, zero-sized level for <paramref name="runnerId"/> if the list has
    /// no level for that runner yet; a runner that already has a level (even a zero one) is left
    /// untouched.
    /// </summary>
    /// <param name="levels">The best back or lay list.</param>
    /// <param name="runnerId">The runner the zero level belongs to.</param>
    public static void MarkEmpty(this List<StockPriceLevel> levels, string runnerId)
    {
        // A runner already present, even at price and size zero, returns early, so repeated calls
        // add at most one level per runner.
        foreach (var level in levels)
        {
            if (level.RunnerId == runnerId)
            {
                return;
            }
        }

        levels.Add(new StockPriceLevel { RunnerId = runnerId, Side = default, Price = 0, Size = 0 });
    }
}
