using Polymarket.Net.Api.Models;
using GalmeLia.Stock.Orders;
using GalmeLia.Stock.Stream;

namespace Polymarket.Stock.Stream;

/// <summary>Append helpers that convert CLOB levels into stock price levels.</summary>
internal static class StockPriceLevelListExtensions
{
    /// <summary>Appends a book side; each prob maps to a price and the size is scaled by the prob.</summary>
    public static void AppendBook(this List<StockPriceLevel> sink, string tokenId, StockSide side, SortedDictionary<decimal, decimal> book)
    {
        foreach (var (prob, size) in book)
        {
            // Probs that FromProb cannot map are skipped, so the sink may get fewer entries than
            // the book holds.
            if (Market.PolyOdds.FromProb(prob) is not { } price) continue;
            // Size is scaled by prob: 100 shares at 0.25 gives 25.
            sink.Add(new StockPriceLevel { RunnerId = tokenId, Side = side, Price = price, Size = size * prob });
        }
    }

    /// <summary>Appends raw levels, skipping those with a non-positive size.</summary>
    public static void AppendLevels(this List<StockPriceLevel> sink, string tokenId, StockSide side, List<ClobLevel>? book)
    {
        if (book is null) return;
        foreach (var level in book)
        {
            // Same scaling as AppendBook, but the size filter is applied here because raw levels
            // are not pre-filtered.
            if (Market.PolyOdds.FromProb(level.Price) is not { } price || level.Size <= 0m) continue;
            sink.Add(new StockPriceLevel { RunnerId = tokenId, Side = side, Price = price, Size = level.Size * level.Price });
        }
    }
}
