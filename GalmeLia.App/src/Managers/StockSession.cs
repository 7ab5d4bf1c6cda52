using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using NLog;
using GalmeLia.Api;
using GalmeLia.App.Automation;
using GalmeLia.App.Telemetry;
using GalmeLia.Stock;

namespace GalmeLia.App.Managers;

/// <summary>
/// The stock the user is logged in to, and every stock that has been logged in to this run.
/// </summary>
public sealed class StockSession : IStockSession
{
    const bool LogRaw = false;

    readonly StockFactory _factory = new();

    // Every stock logs under one channel.
    readonly NLogStockLogger _logger = new(LogManager.GetLogger("Stock"));

    // One instance per stock for the whole session, so switching back does not sign in again.
    readonly Dictionary<StockType, IStock> _ready = new();

    readonly ITelemetry _telemetry;
    readonly IAutomationService _automation;
    readonly IReadOnlyList<IStockSetup> _setups;

    public StockSession(ITelemetry telemetry, IAutomationService automation, IEnumerable<IStockSetup> setups)
    {
        _telemetry = telemetry;
        _automation = automation;
        _setups = [.. setups];
    }

    /// <summary>The stock being shown.</summary>
    public IStock? Current { get; private set; }

    /// <summary>The type of the stock being shown.</summary>
    public StockType? LoggedInTo { get; private set; }

    /// <summary>Signs in to the given stock and keeps it ready to be activated.</summary>
    public async Task<IStock?> LoginAsync(StockType stockType, string? appId, string? apiKey, string? walletId, Action<IStock>? prepare = null)
    {
        // prepare runs before the sign-in, so the caller can set up the stock first.
        var stock = _factory.GetStock(stockType, appId, apiKey, walletId, false, _logger);
        prepare?.Invoke(stock);

        // A failed sign-in returns null and leaves any ready stock of that type in place.
        if (!await stock.LoginAsync()) return null;

        // Replaces any earlier ready instance of this type.
        _ready[stockType] = stock;
        return stock;
    }

    public event Action? Closed;

    /// <summary>Signs out of every stock this run has used, and closes anything they kept open.</summary>
    public void Close()
    {
        // Copied before clearing, so the disposal below still has every stock.
        var open = _ready.Values.ToList();

        _ready.Clear();
        Current = null;
        LoggedInTo = null;

        // Stopped before the sockets, since a round in flight would otherwise read them as gone. The disposal
        // still runs after the round has stopped, so nothing is cut out from under it.
        var stopping = _automation.StopAsync();

        // Close returns at once. The disposal runs in the background once automation has stopped.
        _ = Task.Run(async () =>
        {
            await stopping;

            foreach (var stock in open)
            {
                try
                {
                    // May close sockets off this thread.
                    stock.Dispose();
                }
                catch (Exception ex)
                {
                    // A stock that fails to close is logged, and the rest are still closed.
                    LogManager.GetLogger("App").Warn(ex, "Failed to close {0}", stock.GetType().Name);
                }
            }
        });

        // Raised before the disposal has finished.
        Closed?.Invoke();
    }

    public bool Activate(StockType stockType)
    {
        // Only a stock that signed in through LoginAsync can be activated.
        if (!_ready.TryGetValue(stockType, out var stock)) return false;

        // The setups run on every activation, before the stock becomes current.
        foreach (var setup in _setups) setup.Apply(stock);

        Current = stock;
        LoggedInTo = stockType;
        _telemetry.Identify(stock.Account?.Address);
        _telemetry.Track(TelemetryKind.Login);

        // Started once the stock is current.
        _automation.StartAsync(stock, stockType);
        return true;
    }
}
