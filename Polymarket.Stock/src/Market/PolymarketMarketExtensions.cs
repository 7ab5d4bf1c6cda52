/*
 * Turns a market's token list into PolymarketRunners, one per token, keeping the list order.
 */
using GalmeLia.Stock.Markets;

namespace Polymarket.Stock.Market;

/// <summary>
/// Stock runners from Polymarket market token identifiers.
/// </summary>
internal static class PolymarketMarketExtensions
{
    public static IReadOnlyList<StockRunner> Runners(this PolymarketMarket market, List<(string TokenId, string Outcome)> tokens)
    {
        var runners = new List<StockRunner>();
        // SortPriority is the token's list index, so the first token gets 0 and the second gets 1.
        for (var i = 0; i < tokens.Count; i++)
            runners.Add(new PolymarketRunner(market)
            {
                Id = tokens[i].TokenId, Title = tokens[i].Outcome, SortPriority = i
            });

        return runners;
    }
}
