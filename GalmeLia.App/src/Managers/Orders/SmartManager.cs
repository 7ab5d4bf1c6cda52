/*
 * Sends order placement and cancellation through the stock connection attached by Start. Each
 * order returned is fed into the market manager, and order updates the stock pushes are raised
 * again as OrderChanged. Start must run before PlaceAsync or CancelAsync, which throw
 * InvalidOperationException otherwise. After Stop, Apply does nothing.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using NLog;
using GalmeLia.Stock;
using GalmeLia.Stock.Markets;
using GalmeLia.Stock.Orders;
using GalmeLia.Stock.Stream;

namespace GalmeLia.App.Managers.Orders;

public class SmartManager
{
    private readonly NLog.ILogger _logger;
    private IStock? _stock;
    private StockMarketManager? _markets;

    public event Action<StockOrderUpdate>? OrderChanged;

    public SmartManager(NLog.ILogger logger)
    {
        _logger = logger;
    }

    public void Start(IStock stock, StockMarketManager markets)
    {
        _stock = stock;
        _markets = markets;

        _stock.OrderUpdated += OnOrderUpdated;

        _logger.Info($"[SMM][Start] on {_stock.Type}");
    }

    public void Stop()
    {
        if (_stock is not null)
        {
            // Unsubscribing keeps the old stock from calling into this manager after Stop.
            _stock.OrderUpdated -= OnOrderUpdated;
            _stock = null;
        }

        _markets = null;

        _logger.Info("[SMM][Stop]");
    }

    public async Task<StockOrderResult> PlaceAsync(StockRunner runner, StockOrderRequest request, CancellationToken ct = default)
    {
        if (_stock is null)
            throw new InvalidOperationException("Smart manager is not started.");

        var result = await _stock.PlaceOrderAsync(runner, request, ct);
        // An order in the result goes to the market manager right away, not only when the stock
        // later pushes an update.
        Apply(result);
        return result;
    }

    public async Task<StockOrderResult> CancelAsync(string orderId, CancellationToken ct = default)
    {
        if (_stock is null)
            throw new InvalidOperationException("Smart manager is not started.");

        var result = await _stock.CancelOrderAsync(orderId, ct);
        Apply(result);
        return result;
    }

    /// <summary>
    /// Results without an Order are ignored, and so is every result while no market manager is
    /// attached.
    /// </summary>
    public void Apply(StockOrderResult result)
    {
        if (result.Order is { } order)
            _markets?.OrderUpdate(order);
    }

    /// <summary>
    /// Raised on whatever thread the stock raises OrderUpdated.
    /// </summary>
    private void OnOrderUpdated(StockOrderUpdate update) => OrderChanged?.Invoke(update);
}
