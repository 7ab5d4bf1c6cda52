using Betfair.Stock.Orders;
using GalmeLia.Stock.Orders;
using GalmeLia.Stock.Stream;

namespace Betfair.Stock.Prices;

internal static class StockPriceLevelListExtensions
{
    /// <summary>Appends one side of a runner's [price, size] rungs, converting amounts from GBP
    /// into the account's settlement currency.</summary>
    public static void AddRungs(this List<StockPriceLevel> levels, string runnerId, StockSide side, List<decimal[]>? rungs, decimal rate)
    {
        // Null rungs add nothing; pairs shorter than two are skipped, and values past the size are
        // ignored.
        foreach (var rung in rungs ?? new())
        {
            if (rung.Length >= 2)
                levels.Add(new StockPriceLevel { RunnerId = runnerId, Side = side, Price = rung[0], Size = BetfairCurrency.Convert(rung[1], rate) });
        }
    }
}
