/*
 * Maps a PolyDataPosition into the shared StockPosition shape, copying ids, titles, size, value,
 * cost and profit as given and turning the average and current probabilities into odds through
 * PolyOdds.FromProb.
 */
using Polymarket.Net.Api.Data;
using Polymarket.Stock.Market;
using GalmeLia.Stock.Account;

namespace Polymarket.Stock.Account;

// Every figure rides on what the API computed - size, the two prices, the profit.
public static class PolyPositionExtensions
{
    public static StockPosition ToStockPosition(this PolyDataPosition position)
    {
        long? endAt = null;
        // An EndDate that fails to parse, including null or empty, leaves EndAt null; a parsed one
        // becomes Unix milliseconds.
        if (DateTimeOffset.TryParse(position.EndDate, out var end)) endAt = end.ToUnixTimeMilliseconds();

        // A probability that FromProb returns null for becomes a price of 0.
        return new StockPosition
        {
            MarketId = position.ConditionId,
            RunnerId = position.TokenId,
            MarketName = position.Title,
            OutcomeTitle = position.Outcome,
            IconUrl = position.Icon,
            Size = position.CurrentSize,
            AvgPrice = PolyOdds.FromProb(position.AvgPrice) ?? 0m,
            CurrentPrice = PolyOdds.FromProb(position.CurrentPrice) ?? 0m,
            Value = position.CurrentValue,
            Cost = position.TotalCostUsdc,
            Pnl = position.TotalPnl,
            IsSettled = position.Redeemable,
            EndAt = endAt
        };
    }
}
