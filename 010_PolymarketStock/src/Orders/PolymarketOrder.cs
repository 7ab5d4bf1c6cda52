using GalmeLia.Stock.Orders;
using GalmeLia.Stock.Stream;

namespace Polymarket.Stock.Orders;

/// <summary>
/// Order that counts as <see cref="StockOrderStatus.Filled"/> once its <see cref="StockOrder.Matched"/>
/// cumulative reaches its <see cref="StockOrder.Size"/>.
/// </summary>
public sealed class PolymarketOrder : StockOrder
{
    /// <summary>Applies the shared trade update, then marks the order filled once fully matched.</summary>
    public override StockTrade TradeUpdate(StockTradeUpdate tradeUpdate)
    {
        var resulting = base.TradeUpdate(tradeUpdate);
        // A null base result is passed through without changing the status.
        if (resulting is null) return null!;
        // Uses >= so an overfilled order also counts as filled.
        if (Matched >= Size) SetStatus(StockOrderStatus.Filled);
        return resulting;
    }
}
