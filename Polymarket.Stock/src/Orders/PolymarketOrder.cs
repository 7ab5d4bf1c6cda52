using GalmeLia.Stock.Orders;
using GalmeLia.Stock.Stream;

namespace Polymarket.Stock.Orders;

/// <summary>
/// Order that counts as <see cref="StockOrderStatus.Filled"/> once its <see cref="StockOrder.Matched"/>
/// cumulative reaches its <see cref="StockOrder.Size"/>, or with the trade that follows the venue's
/// matched status.
/// </summary>
public sealed class PolymarketOrder : StockOrder
{
    private bool _ahead;

    /// <summary>
    /// Whether the venue's status is a matched one that came before the trades filled the order: it
    /// is then held back, and the next trade fills the order.
    /// </summary>
    public bool Ahead(StockOrderStatus status) => _ahead = status == StockOrderStatus.Matched && Matched < Size;

    /// <summary>Applies the shared trade update, then marks the order filled once fully matched.</summary>
    public override StockTrade TradeUpdate(StockTradeUpdate tradeUpdate)
    {
        var resulting = base.TradeUpdate(tradeUpdate);
        // A null base result is passed through without changing the status.
        if (resulting is null) return null!;
        // Uses >= so an overfilled order also counts as filled; a taker's trade at a better price
        // than its own falls short of Size, and fills it as the trade the matched status waits for.
        if (Matched >= Size || _ahead) SetStatus(StockOrderStatus.Filled);
        return resulting;
    }
}
