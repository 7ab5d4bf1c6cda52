/*
 * Tracks one order: its side, price and size, which can be edited only while it is a draft, its
 * status, and the trades matched against it. All mutable state sits behind one Lock. Trade updates
 * become StockTrade objects, which are folded into the running matched size, a size-weighted
 * average price and a summed fee. Once the status is Cancelled, Failed or Voided, it can no longer
 * change.
 */
using System.ComponentModel;
using GalmeLia.Stock.Stream;

namespace GalmeLia.Stock.Orders;

public class StockOrder
{
    private readonly Lock _lock = new();
    private readonly Dictionary<string, StockTrade> _trades = new();

    public required string OrderId { get; init; }
    public string? CustomOrderId { get; init; }
    public required string MarketId { get; init; }
    public required string RunnerId { get; init; }
    private StockOrderStatus _status;
    private decimal _matched, _matchedValue;
    private decimal? _averagePrice, _fee;

    private StockSide _side;
    private decimal _price, _size;
    public required StockSide Side { get { using (_lock.EnterScope()) return _side; } init => _side = value; }
    public required decimal Price { get { using (_lock.EnterScope()) return _price; } init => _price = value; }
    public required decimal Size { get { using (_lock.EnterScope()) return _size; } init => _size = value; }
    public long? PlacedAt { get; init; }
    public StockOrderStatus Status { get { using (_lock.EnterScope()) return _status; } }
    public decimal Matched { get { using (_lock.EnterScope()) return _matched; } }
    public decimal? AveragePrice { get { using (_lock.EnterScope()) return _averagePrice; } }
    public decimal? Fee { get { using (_lock.EnterScope()) return _fee; } }
    public IReadOnlyList<StockTrade> Trades { get { using (_lock.EnterScope()) return [.. _trades.Values]; } }

    public bool SetStatus(StockOrderStatus status)
    {
        using (_lock.EnterScope())
        {
            // Finished statuses are terminal, so any later change is refused and reported as
            // false.
            if (_status.IsFinished())
                return false;
            _status = status;
            return true;
        }
    }

    public bool Redraft(StockSide side, decimal price, decimal size)
    {
        using (_lock.EnterScope())
        {
            if (_status != StockOrderStatus.Draft)
                return false;
            // Returns false when nothing would change, so callers can tell a real edit from a
            // no-op.
            if (_side == side && _price == price && _size == size)
                return false;
            _side = side;
            _price = price;
            _size = size;
            return true;
        }
    }

    [EditorBrowsable(EditorBrowsableState.Never)]
    public virtual StockTrade? TradeUpdate(StockTradeUpdate tradeUpdate)
    {
        var trade = new StockTrade()
        {
            TradeId = tradeUpdate.TradeId,
            OrderId = OrderId,
            MarketId = MarketId,
            RunnerId = RunnerId,
            Side = tradeUpdate.Side,
            Price = tradeUpdate.Price,
            Size = tradeUpdate.Size,
            Fee = tradeUpdate.Fee,
            IsMaker = tradeUpdate.IsMaker,
            MatchedAt = tradeUpdate.MatchedAt,
        };
        return AddTrade(trade) ? trade : null;
    }

    protected bool AddTrade(StockTrade trade)
    {
        // Trades for another order id, or without a positive size, are rejected before the lock is
        // taken.
        if (trade.OrderId != OrderId || trade.Size <= 0)
            return false;
        using (_lock.EnterScope())
        {
            // A trade id that is already recorded is refused, so a repeated update is not counted
            // twice.
            if (!_trades.TryAdd(trade.TradeId, trade))
                return false;
            _matched += trade.Size;
            _matchedValue += trade.Price * trade.Size;
            // Total price times size over total size. For example, 10 at 2.0 then 30 at 3.0 gives
            // 110 / 40 = 2.75. _matched is positive here because only positive sizes get this far.
            _averagePrice = _matchedValue / _matched;
            // Fee stays null until some trade carries one, then accumulates.
            if (trade.Fee is { } f)
                _fee = _fee is null ? f : _fee + f;
            return true;
        }
    }
}
