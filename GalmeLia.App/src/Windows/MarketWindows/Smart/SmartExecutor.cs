using GalmeLia.Smart.Behaviours;
using GalmeLia.Stock;
using GalmeLia.Stock.Markets;
using GalmeLia.Stock.Orders;
using GalmeLia.Stock.Prices;
using GalmeLia.Stock.Stream;

namespace GalmeLia.Smart.Executors;

/// <summary>Why a Smart Order executor gave up: the venue refused, or its answer never came.</summary>
public enum SmartFailureKind
{
    Rejected,
    Unconfirmed,
}

/// <summary>
/// One order sent from the ladder and kept working by its behaviours: the first order is placed by
/// <see cref="StartAsync"/>, fills get their closing order (tick offset), and an unmatched order
/// follows the book (trailing). The window feeds it the runner's orders, trades and books.
/// </summary>
public sealed class SmartExecutor
{
    private readonly IStock _stock;
    private readonly StockMarketManager _markets;
    private readonly StockRunner _runner;
    private readonly StockOrderRequest _request;
    private readonly HashSet<string> _customIds = new(StringComparer.Ordinal);
    private readonly HashSet<string> _trades = new(StringComparer.Ordinal);
    private StockOrderUpdate? _current;
    private bool _moving;

    public SmartExecutor(IStock stock, StockMarketManager markets, StockRunner runner, StockOrderRequest request)
    {
        _stock = stock;
        _markets = markets;
        _runner = runner;
        _request = request;
    }

    public string Id { get; init; } = Guid.NewGuid().ToString();

    /// <summary>Price ladder of the market, needed by the behaviours to count ticks.</summary>
    public StockLadder? Ladder { get; set; }

    public string RunnerId => _runner.Id;

    public List<ISmartBehaviour> Behaviours { get; } = new();

    /// <summary>The order the executor works now, once placed.</summary>
    public StockOrderUpdate? Order => _current;

    public event Action<SmartExecutor, SmartFailureKind, string?>? Failed;
    public event Action<SmartExecutor, StockOrderUpdate>? OrderPlaced;

    /// <summary>Places the first order. Null when the call itself failed.</summary>
    public Task<StockOrderResult?> StartAsync(CancellationToken ct = default) => PlaceAsync(_request, true, ct);

    /// <summary>True for the client references of the orders this executor placed.</summary>
    public bool Owns(string? customOrderId) => customOrderId != null && _customIds.Contains(customOrderId);

    /// <summary>A venue push for one of this executor's orders.</summary>
    public void Set(StockOrderUpdate update)
    {
        if (_current is { } current && current.OrderId == update.OrderId)
            _current = update;
    }

    /// <summary>The market model changed an order of this runner.</summary>
    public void OnOrder(StockOrder order)
    {
        // A finished order is no longer followed.
        if (_current is { } current && current.OrderId == order.OrderId && !order.Status.IsLive())
            _current = null;
    }

    /// <summary>A fill of this runner: a fill of the working order gets its closing order.</summary>
    public void OnTrade(StockTrade trade)
    {
        if (_current is not { } current || trade.OrderId != current.OrderId || !_trades.Add(trade.TradeId))
            return;
        if (Ladder is not { } ladder || Behaviours.OfType<SmartTickOffset>().FirstOrDefault() is not { } offset)
            return;
        if (offset.Close(ladder, trade.Side, trade.Price, trade.Size) is not { } close)
            return;

        var request = new StockOrderRequest { Side = close.Side, Price = close.Price, Size = close.Size, CustomOrderId = _stock.GetCustomOrderId() };
        _ = PlaceAsync(request, false, CancellationToken.None);
    }

    /// <summary>The runner's book moved: a trailing order follows it.</summary>
    public void SetBook(StockBook book)
    {
        if (_moving || _current is not { } current || Ladder is not { } ladder)
            return;
        if (Behaviours.OfType<SmartTrailing>().FirstOrDefault() is not { } trailing)
            return;
        var order = _runner.Order(current.OrderId);
        if (order is null || !order.Status.IsLive() || order.Size - order.Matched <= 0)
            return;
        if (trailing.Target(ladder, book, order.Side) is not { } target || target == order.Price)
            return;

        _ = MoveAsync(order, target);
    }

    private async Task MoveAsync(StockOrder order, decimal price)
    {
        _moving = true;
        try
        {
            var cancelled = await _stock.CancelOrderAsync(order.OrderId);
            if (cancelled.Order is { } gone)
                _markets.OrderUpdate(gone);
            // Only a cancelled order is placed again: one that matched meanwhile stays.
            if (cancelled.Reason is not null || cancelled.Order is { Status: not StockOrderStatus.Cancelled })
                return;

            var request = new StockOrderRequest
            {
                Side = order.Side,
                Price = price,
                Size = order.Size - order.Matched,
                KeepInPlay = _request.KeepInPlay,
                CancelUnmatched = _request.CancelUnmatched,
                CustomOrderId = _stock.GetCustomOrderId(),
            };
            await PlaceAsync(request, true, CancellationToken.None);
        }
        catch (Exception e)
        {
            Failed?.Invoke(this, SmartFailureKind.Unconfirmed, e.Message);
        }
        finally
        {
            _moving = false;
        }
    }

    private async Task<StockOrderResult?> PlaceAsync(StockOrderRequest request, bool works, CancellationToken ct)
    {
        if (request.CustomOrderId is { } customId)
            _customIds.Add(customId);

        StockOrderResult result;
        try
        {
            result = await _stock.PlaceOrderAsync(_runner, request, ct);
        }
        catch (Exception e)
        {
            Failed?.Invoke(this, SmartFailureKind.Unconfirmed, e.Message);
            return null;
        }

        if (result.Order is not { } order)
        {
            var kind = result.Reason is null or StockRejectReason.Unknown ? SmartFailureKind.Unconfirmed : SmartFailureKind.Rejected;
            Failed?.Invoke(this, kind, result.Code);
            return result;
        }

        _markets.OrderUpdate(order);
        // A closing order is placed beside the working one; a move replaces it.
        if (works)
            _current = order;
        OrderPlaced?.Invoke(this, order);
        return result;
    }
}
