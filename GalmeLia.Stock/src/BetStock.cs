using GalmeLia.Stock.Account;
using GalmeLia.Stock.Discovery;
using GalmeLia.Stock.Markets;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Logging.Abstractions;

namespace GalmeLia.Stock;

/// <summary>
/// The base of every venue: its settings, logger and credentials, and the calls a venue may leave
/// to the defaults here.
/// </summary>
public abstract class BetStock
{
    /// <summary>Whether the venue's sandbox is used rather than the live service.</summary>
    public bool UseSandbox { get; set; }

    /// <summary>Whether raw requests and answers are logged.</summary>
    public bool LogRaw { get; set; }

    public ILogger Logger { get; set; } = NullLogger.Instance;

    /// <summary>
    /// Takes the account's credentials, before login. A venue keeps the ones it needs.
    /// </summary>
    public virtual void SetCredentials(string appId, string apiKey, string walletId)
    {
    }

    /// <summary>A fresh id to place an order under, 32 characters, unique per call.</summary>
    public string GetCustomOrderId() => Guid.NewGuid().ToString("N");

    /// <summary>
    /// One market by its id, read through the event it belongs to; null when either is unknown.
    /// </summary>
    public virtual async Task<StockMarket?> GetMarketAsync(string marketId, CancellationToken ct = default)
    {
        // The interface's own calls are used, so a venue's reading of the event is the one taken.
        if (this is not IStock stock)
            return null;
        StockEvent? stockEvent = await stock.GetMarketEventAsync(marketId, ct).ConfigureAwait(false);
        return stockEvent is null ? null : await stock.GetMarketAsync(stockEvent, marketId, ct).ConfigureAwait(false);
    }

    /// <summary>The event a market belongs to; null where the venue cannot say.</summary>
    public virtual Task<StockEvent?> GetMarketEventAsync(string marketId, CancellationToken ct = default) =>
        Task.FromResult<StockEvent?>(null);

    /// <summary>Claims what a settled market owes; a venue without redemption has nothing to claim.</summary>
    public virtual Task<StockRedeem> RedeemAsync(string marketId, CancellationToken ct = default) =>
        Task.FromResult(StockRedeem.Of(StockRedeemStatus.NotSupported));

    /// <summary>Nodes matching the filter's search text; none where the venue has no search.</summary>
    public virtual Task<StockNodePage> SearchNodesAsync(StockMarketFilter filter, CancellationToken ct = default) =>
        Task.FromResult(new StockNodePage { Nodes = [] });

    /// <summary>Open positions; none where the venue reports none.</summary>
    public virtual Task<IReadOnlyList<StockPosition>> GetPositionsAsync(CancellationToken ct = default) =>
        Task.FromResult<IReadOnlyList<StockPosition>>([]);
}
