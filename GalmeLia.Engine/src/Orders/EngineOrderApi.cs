using GalmeLia.Engine.Executors;
using GalmeLia.Stock;
using GalmeLia.Stock.Markets;
using GalmeLia.Stock.Orders;
using GalmeLia.Stock.Stream;

namespace GalmeLia.Engine.Orders;

/// <summary>
/// The connector's order calls only, raw — marker handling and admission live
/// in <see cref="EngineOrderService"/>, the ledger in the ops coordinator.
/// </summary>
public sealed class EngineOrderApi
{
    private readonly IStock _stock;

    private readonly StockMarketManager _markets;

    public EngineOrderApi(IStock stock, StockMarketManager markets)
    {
        _stock = stock;
        _markets = markets;
    }

    /// <summary>
    /// Places a limit order on the executor's runner, tagged with the
    /// executor's order reference as its custom order id.
    /// </summary>
    public Task<StockOrderResult> PlaceAsync(EngineOrder order, CancellationToken ct)
    {
        EngineExecutor executor = order.Executor;
        // Null when either the market or the runner is unknown.
        StockRunner? runner = _markets.GetMarket(executor.MarketId)?.Runner(executor.RunnerId);

        if (runner is null)
        {
            // Unknown market or runner: surfaced as a rejection rather than masked.
            return Task.FromResult(new StockOrderResult { Reason = StockRejectReason.DeniedByAccount, Code = "NO_RUNNER" });
        }

        StockOrderRequest request = new()
        {
            Side = executor.Side,

            Price = order.Price,

            Size = order.Size,

            CustomOrderId = executor.OrderRef,

            KeepInPlay = executor.KeepInPlay,

            CancelUnmatched = executor.CancelUnmatched,
        };

        // Price and size are taken from the order, while side and the persistence flags come from
        // the executor.
        return _stock.PlaceOrderAsync(runner, request, ct);
    }

    public Task<StockOrderResult> CancelAsync(EngineOrder order, CancellationToken ct) =>
        _stock.CancelOrderAsync(order.BetId, ct);

    public Task<StockOrderUpdate> GetOrderAsync(string betId, CancellationToken ct) =>
        _stock.GetOrderAsync(betId, ct);
}
