using GalmeLia.Stock.Orders;

namespace Polymarket.Stock.Orders;

/// <summary>The same order seen from the other outcome of a binary market.</summary>
internal static class PolyOrderRequestExtensions
{
    /// <summary>
    /// The opposite side at the complementary odds price / (price - 1): a lay at 2.5 is a back at 1.666667
    /// on the other outcome. Callers check the price is above 1 first.
    /// </summary>
    public static StockOrderRequest Mirror(this StockOrderRequest request) => new()
    {
        Side = request.Side == StockSide.Lay ? StockSide.Back : StockSide.Lay,
        Price = Math.Round(request.Price / (request.Price - 1m), 6),
        Size = request.Size,
        CustomOrderId = request.CustomOrderId,
        MarketId = request.MarketId,
        KeepInPlay = request.KeepInPlay,
        CancelUnmatched = request.CancelUnmatched,
        Replaces = request.Replaces,
    };
}
