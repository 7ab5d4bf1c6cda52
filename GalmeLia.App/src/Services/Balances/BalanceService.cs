using Avalonia.Threading;
using NLog;
using GalmeLia.App.Managers.Sessions;
using GalmeLia.Stock;
using GalmeLia.Stock.Account;

namespace GalmeLia.App.Services.Balances;

/// <summary>
/// The money on the exchange, shared by every window: read at start and then every
/// <see cref="Interval"/>, and at once whenever the stock pushes new balances. Each read raises
/// Changed on the UI thread with the previous and the current figures.
/// </summary>
public sealed class BalanceService : IBalanceService
{
    public static readonly TimeSpan Interval = TimeSpan.FromSeconds(15);

    private readonly IStockSession _session;
    private readonly ILogger _logger;
    private readonly SemaphoreSlim _gate = new(1, 1);
    private CancellationTokenSource? _cts;
    private IStock? _stock;

    public BalanceService(IStockSession session, ILogger logger)
    {
        _session = session;
        _logger = logger;
    }

    public StockBalance? Current { get; private set; }

    public IReadOnlyList<StockBalance> All { get; private set; } = [];

    public decimal PositionsValue { get; private set; }

    public string AvailableText => Current is null ? "—" : Current.Available.ToString("0.00");

    public string TotalText => Current is null ? "—" : Current.Total.ToString("0.00");

    public string Symbol => Current?.Currency.ToUpperInvariant() switch
    {
        null => string.Empty,
        "USD" or "USDC" or "USDC.E" or "USDT" => "$",
        "GBP" => "£",
        "EUR" => "€",
        var code => code,
    };

    public event EventHandler<BalanceChangedEventArgs>? Changed;

    public void Start()
    {
        // A second Start while polling is a no-op.
        if (_cts is not null) return;

        _cts = new CancellationTokenSource();
        _stock = _session.Current;
        if (_stock is not null) _stock.BalancesUpdated += OnBalancesUpdated;
        _ = PollAsync(_cts.Token);
    }

    public void Stop()
    {
        if (_stock is not null) _stock.BalancesUpdated -= OnBalancesUpdated;
        _stock = null;
        _cts?.Cancel();
        _cts?.Dispose();
        _cts = null;

        // The last session's figures must not survive a sign-out.
        Current = null;
        All = [];
        PositionsValue = 0m;
    }

    public Task RefreshAsync() => ReadAsync(CancellationToken.None);

    private async Task PollAsync(CancellationToken ct)
    {
        using PeriodicTimer timer = new(Interval);
        try
        {
            await ReadAsync(ct);
            while (await timer.WaitForNextTickAsync(ct))
                await ReadAsync(ct);
        }
        catch (OperationCanceledException)
        {
            // Stopped.
        }
    }

    private async Task ReadAsync(CancellationToken ct)
    {
        var stock = _session.Current;
        if (stock is null) return;

        await _gate.WaitAsync(ct);
        try
        {
            var balances = await stock.GetBalancesAsync(ct);
            // Positions are marked to the wallet only on Polymarket; a Betfair wallet does not.
            var positions = stock.Type == StockType.Polymarket
                ? (await stock.GetPositionsAsync(ct)).Where(p => p.ValueKnown && !p.IsSettled).Sum(p => p.Value)
                : 0m;
            Apply(balances, positions);
        }
        catch (OperationCanceledException)
        {
            throw;
        }
        catch (Exception ex)
        {
            _logger.Warn(ex, "[BLS][ReadAsync] Balances could not be read.");
        }
        finally
        {
            _gate.Release();
        }
    }

    private void OnBalancesUpdated(IReadOnlyList<StockBalance> balances) => Apply(balances, PositionsValue);

    private void Apply(IReadOnlyList<StockBalance> balances, decimal positions)
    {
        var current = balances.FirstOrDefault();
        if (current is null) return;

        var args = new BalanceChangedEventArgs
        {
            Previous = Current,
            Current = current,
            PreviousPositions = PositionsValue,
            CurrentPositions = positions,
        };
        Current = current;
        All = balances;
        PositionsValue = positions;
        Dispatcher.UIThread.Post(() => Changed?.Invoke(this, args));
    }
}
