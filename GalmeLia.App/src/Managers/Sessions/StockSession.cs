/*
 * Holds logged-in stock connections keyed by StockType and makes one of them the current session.
 * LoginAsync creates and logs in a stock and replaces any earlier ready one of the same type.
 * Activate makes a ready stock current, disposes the others, builds its market manager, reports
 * telemetry and starts automation. Close clears the state at once but disposes the stocks on a
 * background task after automation has stopped.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.Extensions.Logging;
using NLog;
using GalmeLia.Api;
using GalmeLia.App.Audio;
using GalmeLia.App.Automation;
using GalmeLia.App.Localization;
using GalmeLia.App.Logging;
using GalmeLia.App.Services.Balances;
using GalmeLia.App.Services.Markets;
using GalmeLia.App.Services.Portfolio;
using GalmeLia.App.Telemetry;
using GalmeLia.Stock;
using GalmeLia.Stock.Markets;

namespace GalmeLia.App.Managers.Sessions;

public sealed class StockSession : IStockSession
{
    private readonly NLogStockLogger _stockLogger;
    private readonly NLog.ILogger _logger;
    private readonly ITelemetry _telemetry;
    private readonly IAutomationService _automation;
    private const bool LogRaw = false;
    private readonly StockFactory _factory = new();
    /// <summary>
    /// Stocks that logged in but may not be active yet; after Activate it holds only the current
    /// one.
    /// </summary>
    private readonly Dictionary<StockType, IStock> _ready = new();

    public StockSession(ITelemetry telemetry, IAutomationService automation, NLog.ILogger logger)
    {
        _telemetry = telemetry;
        _automation = automation;
        _logger = logger;

        // One adapter wraps the NLog logger for every stock and market manager this session
        // creates.
        _stockLogger = new NLogStockLogger(logger);
    }

    public IStock? Current { get; private set; }

    public StockMarketManager? Markets { get; private set; }

    public StockType? LoggedInTo { get; private set; }

    public async Task<IStock?> LoginAsync(StockType stockType, string appId, string apiKey, string walletId, Action<IStock>? prepare = null)
    {
        var stock = _factory.GetStock(stockType, appId, apiKey, walletId, logger: _stockLogger);

        // Runs before login, so the caller can configure the stock before any login traffic.
        prepare?.Invoke(stock);

        // On a failed login the method returns null and leaves _ready unchanged.
        if (await stock.LoginAsync() is false)
            return null;

        // Taking the earlier instance out lets it be disposed once the new one replaces it.
        if (_ready.Remove(stockType, out var previous))
            Dispose(previous);

        _ready[stockType] = stock;
        return stock;
    }

    private void Dispose(IStock stock)
    {
        // Failures are logged as warnings, so the loops in Close and CloseOthers still reach the
        // remaining stocks.
        try
        {
            stock.Dispose();
            return;
        }
        catch (Exception ex) { _logger.Warn(ex, $"[STS][Dispose] Failed to close {stock.GetType().Name}"); }
    }

    public event Action? Closed;

    public void Close()
    {
        // Copied before clearing, so the background disposal keeps its own list while _ready is
        // empty again.
        var opened = _ready.Values.ToList();
        _ready.Clear();

        Current = null;
        Markets = null;
        LoggedInTo = null;

        var stopping = _automation.StopAsync();

        _ = Task.Run(async () =>
        {
            // Stocks are disposed only after automation has finished stopping.
            await stopping;

            foreach (var stock in opened)
                Dispose(stock);
        });

        // Raised right away, before the background disposal has finished.
        Closed?.Invoke();
    }

    public bool Activate(StockType stockType)
    {
        if (_ready.TryGetValue(stockType, out var chosen) is false)
            return false;

        // Afterwards only the chosen stock remains in _ready.
        CloseOthers(stockType);

        Current = chosen;
        // Each activation builds a new market manager over the chosen stock.
        Markets = new StockMarketManager(chosen, _stockLogger);
        LoggedInTo = stockType;

        _telemetry.Identify(chosen.Account?.Address);
        _telemetry.Track(TelemetryKind.Login);

        // The returned task is not awaited, so Activate returns true once automation has started.
        _automation.StartAsync(chosen, stockType, Markets);
        return true;
    }

    public void Release(StockType stockType)
    {
        if (_ready.Remove(stockType, out var stock) is false)
            return;

        _logger.Info($"[STS][Release] {stockType} closed after the key check");
        Dispose(stock);
    }

    private void CloseOthers(StockType chosen)
    {
        // The keys are copied because removing entries while enumerating Keys would throw.
        foreach (var stockType in _ready.Keys.ToList() )
        {
            if (stockType == chosen)
                continue;

            if (_ready.Remove(stockType, out var stock) is false)
                continue;

            _logger.Info($"[STS][CloseOthers] {stockType} closed: {chosen} was chosen for the session");
            Dispose(stock);
        }
    }
}
