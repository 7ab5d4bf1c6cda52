using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Avalonia.Threading;
using NLog;
using GalmeLia.App.Settings;
using GalmeLia.Stock;
using GalmeLia.Stock.Account;
using GalmeLia.Stock.Orders;
using GalmeLia.Stock.Positions;
using GalmeLia.Stock.Stream;

namespace GalmeLia.App.Managers;

/// <summary>
/// Keeps the open positions, open orders and recent trades of the active stock in step with the terminal.
///
/// It polls on a fixed interval rather than listening for price draws: most markets go for stretches with no trade
/// of their own, so a poll keeps everything current at a set, modest rate.
///
/// Two things raise it sooner. Our own orders, settled on the order stream, redraw it as they go; one fill
/// usually settles in several updates, so they are gathered before the books are read. A trade print in a market
/// we hold rings for positions to follow, since a fill is the likeliest change in a position.
///
/// Three books are read rather than one, each through its own request, one read at a time.
///
/// Each change is sent back to the UI thread before raising <see cref="Changed"/>, stock code raising update events
/// from threads of its own.
/// </summary>
public sealed class PortfolioService : IPortfolioService
{
    /// <summary>How often the active stock's positions, orders and recent trades are read.</summary>
    public static readonly TimeSpan Interval = TimeSpan.FromSeconds(30);

    // Bursts of our own update events arrive several at once, so each is waited on until the run has gone a while
    // quiet before the books are read.
    static readonly TimeSpan FillDelay = TimeSpan.FromMilliseconds(1500);

    // Long enough that a burst of trade prints against one market reads it once rather than once a print.
    static readonly TimeSpan PrintDelay = TimeSpan.FromSeconds(2);

    // Whether each part is currently being read from the stock.
    readonly Dictionary<PortfolioPart, bool> _loading = new()
    {
        [PortfolioPart.Positions] = false,
        [PortfolioPart.OpenOrders] = false,
        [PortfolioPart.Trades] = false,
    };

    // One read at a time across all parts, so a manual reload and the timer's reads do not overlap.
    readonly SemaphoreSlim _gate = new(1, 1);

    /// <summary>
    /// Each order update restarts this timer, so it ticks only once updates have stopped for
    /// FillDelay, and then all three books are read.
    /// </summary>
    readonly DispatcherTimer _fills = new() { Interval = FillDelay };
    readonly IStockSession _session;
    readonly ISettingManager _settings;
    readonly ILogger _logger;

    /// <summary>
    /// Null means stopped. The timer ticks, Ring and Nudge check it so nothing is read after Stop.
    /// </summary>
    CancellationTokenSource? _cts;

    // The stock whose updates are watched for changes of our own.
    IStock? _hooked;
    // Delays the positions read after a trade print on a held market, so a burst of prints reads it once.
    readonly DispatcherTimer _prints = new() { Interval = PrintDelay };

    public PortfolioService(IStockSession session, ISettingManager settings, ILogger logger)
    {
        _session = session;
        _settings = settings;
        _logger = logger;

        _fills.Tick += (_, _) =>
        {
            // Stopped first so that one tick leads to exactly one read. The next update or print
            // starts it again.
            _fills.Stop();
            if (_cts != null) _ = ReadAllAsync(_cts.Token);
        };

        _prints.Tick += (_, _) =>
        {
            _prints.Stop();
            if (_cts != null) _ = ReadAsync(PortfolioPart.Positions, _cts.Token);
        };
    }

    /// <summary>
    /// How many recent trades are kept for <see cref="Trades"/>.
    ///
    /// Stored in the settings and re-read from there on every use, so a change made there applies at once.
    /// </summary>
    public int TradeDepth
    {
        get => _settings.Settings.TradeDepth;
        set
        {
            // Setting the same depth does not save the settings or read the trades again.
            if (_settings.Settings.TradeDepth == value) return;
            _settings.Settings.TradeDepth = value;
            _settings.Save();

            // A wider window means trades the view has not seen, so the history is read again now rather than at
            // the next tick.
            _ = RefreshAsync(PortfolioPart.Trades);
        }
    }

    /// <summary>The open positions of the active stock, or none while not logged in.</summary>
    public IReadOnlyList<StockPosition> Positions { get; private set; } = Array.Empty<StockPosition>();

    /// <summary>The open orders of the active stock, or none while not logged in.</summary>
    public IReadOnlyList<StockOrder> OpenOrders { get; private set; } = Array.Empty<StockOrder>();

    /// <summary>The settled trades of the active stock, up to <see cref="TradeDepth"/>.</summary>
    public IReadOnlyList<StockTrade> Trades { get; private set; } = Array.Empty<StockTrade>();

    /// <summary>
    /// The profit if it wins and if it loses of each runner in <see cref="Trades"/>, keyed by runner.
    /// </summary>
    public IReadOnlyDictionary<string, SettlementPnl> Settlement { get; private set; } = new Dictionary<string, SettlementPnl>();

    /// <summary>The figure shown for the given part: positions or open orders held, or trades matched today.</summary>
    public int Count(PortfolioPart part) => part switch
    {
        PortfolioPart.OpenOrders => OpenOrders.Count,
        PortfolioPart.Trades     => TradesToday,
        _                        => Positions.Count,
    };

    /// <summary>
    /// How many recent trades were matched today, shown as the trades tab's figure. A count of what the terminal
    /// already holds, so it costs no request.
    /// </summary>
    public int TradesToday
    {
        get
        {
            // Both sides are compared as local calendar dates. A trade with no MatchedAt is never
            // counted.
            var today = DateTimeOffset.Now.Date;
            var count = 0;
            foreach (var trade in Trades)
            {
                if (trade.MatchedAt is { } at && at.ToLocalTime().Date == today) count++;
            }

            return count;
        }
    }

    /// <summary>Whether the given part is currently being read from the stock, manually or not.</summary>
    public bool IsLoading(PortfolioPart part) => _loading[part];

    // Raised on the UI thread whenever a part starts or finishes loading.
    public event EventHandler<PortfolioChangedEventArgs>? Changed;

    public void Start()
    {
        // Calling this again while running has no effect. Stop must come first.
        if (_cts != null) return;
        _cts = new CancellationTokenSource();
        Hook();
        // Not awaited; runs until Stop.
        PollAsync(_cts.Token);
    }

    public void Stop()
    {
        // Cancelling ends PollAsync through the OperationCanceledException it catches. Reads
        // started with CancellationToken.None are not affected.
        _cts?.Cancel();
        _cts?.Dispose();
        _cts = null;
        Unhook();
        _fills.Stop();
        _prints.Stop();

        // Emptied so pages show nothing once stopped. The loop below raises every part as not
        // loading so they redraw.
        Positions = Array.Empty<StockPosition>();
        OpenOrders = Array.Empty<StockOrder>();
        Trades = Array.Empty<StockTrade>();
        Settlement = new Dictionary<string, SettlementPnl>();
        foreach (var part in _loading.Keys) Raise(part, false, false);
    }

    /// <summary>
    /// Reads the given part from the active stock on demand, ahead of the next scheduled gathering.
    ///
    /// A read already in flight is waited on first, since reads run one at a time.
    /// </summary>
    public Task RefreshAsync(PortfolioPart part, bool manual = true) => ReadAsync(part, CancellationToken.None, manual: manual);

    /// <summary>
    /// Whether the active stock can redeem a resolved position.
    /// </summary>
    public bool CanRedeem => _session.Current?.Supports(StockCapability.Redeem) == true;

    /// <summary>
    /// Claims the holding on <paramref name="marketId"/>, to be called once it has resolved.
    /// </summary>
    /// <remarks>
    /// On success the positions are read again at once, since redeemed shares drop out of them; a failure is
    /// returned rather than thrown, so the page can show it, and changes nothing of its own.
    /// </remarks>
    public async Task<StockRedeem> RedeemAsync(string marketId)
    {
        var stock = _session.Current;
        // Without a stock or the capability, the stock is never called and nothing is read again.
        if (stock == null || !stock.Supports(StockCapability.Redeem))
            return StockRedeem.Of(StockRedeemStatus.NotSupported);

        _logger.Info("Redeem {0} requested", marketId);

        StockRedeem result;
        try
        {
            result = await stock.RedeemAsync(marketId);
        }
        catch (Exception ex)
        {
            _logger.Error(ex, "Redeem {0} threw", marketId);
            // A throw becomes a Rejected result carrying the message, so the caller always gets a
            // result.
            result = StockRedeem.Of(StockRedeemStatus.Rejected, ex.Message);
        }

        _logger.Info("Redeem {0}: {1} {2} {3}", marketId, result.Status, result.TransactionHash ?? "-", result.Error ?? string.Empty);

        // Only a finished redeem reads the positions again. Any other status leaves them as they
        // were.
        if (result.IsDone)
            await ReadAsync(PortfolioPart.Positions, CancellationToken.None, manual: true);

        return result;
    }

    /// <summary>Reads every part on demand, ahead of the next scheduled gathering; see <see cref="RefreshAsync"/>.</summary>
    public async Task RefreshAllAsync()
    {
        // Run one after another, each waiting for the gate in turn, in the same order as a timed
        // gathering.
        await ReadAsync(PortfolioPart.Positions, CancellationToken.None, manual: true);
        await ReadAsync(PortfolioPart.OpenOrders, CancellationToken.None, manual: true);
        await ReadAsync(PortfolioPart.Trades, CancellationToken.None, manual: true);
    }

    /// <summary>Polls for the whole session's life, one gathering per book, in its turn, the same for every stock.</summary>
    private async Task PollAsync(CancellationToken ct)
    {
        // The first tick comes one Interval after start, which is why one gathering runs before
        // the loop.
        using var timer = new PeriodicTimer(Interval);
        try
        {
            await ReadAllAsync(ct);
            while (await timer.WaitForNextTickAsync(ct))
            {
                // The active stock may have changed since the last tick.
                Hook();
                await ReadAllAsync(ct);
            }
        }
        catch (OperationCanceledException)
        {
            // Stopped
        }
    }

    private async Task ReadAllAsync(CancellationToken ct)
    {
        // Positions first, then orders, then trades. Each one takes and releases the gate on its
        // own, so a manual read can slip in between.
        await ReadAsync(PortfolioPart.Positions, ct);
        await ReadAsync(PortfolioPart.OpenOrders, ct);
        await ReadAsync(PortfolioPart.Trades, ct);
    }

    /// <remarks>Taking the lock here rather than where the timer lives, so that Reload reads honour it too.</remarks>
    private async Task ReadAsync(PortfolioPart part, CancellationToken ct, bool manual = false)
    {
        var stock = _session.Current;
        // With no stock, nothing is raised and the part keeps what it had.
        if (stock == null) return;

        // A cancel while waiting throws here, before the gate is held and before the try, so
        // nothing is released that was not taken.
        await _gate.WaitAsync(ct);
        Raise(part, true, manual);
        try
        {
            switch (part)
            {
                case PortfolioPart.OpenOrders:
                    OpenOrders = await stock.GetOpenOrdersAsync(ct);
                    break;

                case PortfolioPart.Trades:
                    // The depth is read from the settings on each read, so a new TradeDepth
                    // applies from the next read.
                    Trades = await stock.GetTradeHistoryAsync(_settings.Settings.TradeDepth, ct);
                    // Settlement is rebuilt only from trades, so it changes together with Trades
                    // and at no other time.
                    Settlement = Settle(Trades);
                    break;

                default:
                    Positions = await stock.GetPositionsAsync(ct);
                    break;
            }

            Raise(part, false, manual);
        }
        catch (OperationCanceledException)
        {
            // A cancelled read ends loading without an error and keeps what was last read.
            Raise(part, false, manual);
        }
        catch (Exception ex)
        {
            // The part keeps what it last read.
            _logger.Error(ex, "Failed to read {0} for the portfolio", part);
            Raise(part, false, manual, ex);
        }
        finally
        {
            // Released on every path once the gate is held, so a failing read never blocks the
            // later ones.
            _gate.Release();
        }
    }

    /// <summary>
    /// Groups the trades by runner, with the runner id as the key, and turns each group of legs
    /// into if-win and if-lose figures. With no trades the result is empty.
    /// </summary>
    static Dictionary<string, SettlementPnl> Settle(IReadOnlyList<StockTrade> trades)
    {
        var matched = new Dictionary<string, List<StockPositionLeg>>();
        foreach (var trade in trades)
        {
            // Trades without a runner are left out of Settlement.
            if (string.IsNullOrEmpty(trade.RunnerId)) continue;

            if (!matched.TryGetValue(trade.RunnerId, out var legs))
            {
                legs = [];
                matched[trade.RunnerId] = legs;
            }

            legs.Add(new StockPositionLeg { Side = trade.Side, Price = trade.Price, Size = trade.Size, Fee = trade.Fee });
        }

        // One book serves every runner, each filled with SetMatched under its own key before Held
        // is read.
        var book = new StockPositionBook();
        var result = new Dictionary<string, SettlementPnl>(matched.Count);
        foreach (var (marketId, legs) in matched)
        {
            book.SetMatched(marketId, legs);

            var held = book.Held(marketId);
            result[marketId] = new SettlementPnl(held.IfWin, held.IfLose);
        }

        return result;
    }

    /// <remarks>
    /// Hooked from Start and again on every poll, since the stock behind the session can differ between polls;
    /// the previous one is released first.
    /// </remarks>
    void Hook()
    {
        var stock = _session.Current;
        // Hooking the same stock again would attach the handlers twice, and every update would
        // then trigger twice.
        if (stock == null || ReferenceEquals(stock, _hooked)) return;

        // The previous stock is released first, so its updates stop triggering reads for the new
        // one.
        Unhook();
        _hooked = stock;
        stock.OrderUpdated += OnOrderUpdated;
        stock.PriceUpdated += OnPriceUpdated;
    }

    void Unhook()
    {
        var stock = _hooked;
        if (stock == null) return;

        stock.OrderUpdated -= OnOrderUpdated;
        stock.PriceUpdated -= OnPriceUpdated;
        _hooked = null;
    }

    // Only price updates that carry a trade ring, and only for markets we hold a position in.
    void OnPriceUpdated(StockPriceUpdate update)
    {
        // A price move with no trade is ignored.
        if (update.LastTrade == null) return;

        // Positions and the DispatcherTimer are used only on the UI thread, so calls from stock
        // threads are posted there.
        if (Dispatcher.UIThread.CheckAccess())
            Ring(update.MarketId);
        else
            Dispatcher.UIThread.Post(() => Ring(update.MarketId));
    }

    void Ring(string marketId)
    {
        // Unlike Nudge, a running timer is not restarted. Steady prints therefore still read
        // positions every PrintDelay and never put the read off indefinitely.
        if (_cts == null || _prints.IsEnabled) return;

        foreach (var position in Positions)
        {
            // Market ids must match exactly, with an ordinal comparison.
            if (string.Equals(position.MarketId, marketId, StringComparison.Ordinal))
            {
                _prints.Start();
                return;
            }
        }
    }

    void OnOrderUpdated(StockOrderUpdate _)
    {
        if (Dispatcher.UIThread.CheckAccess())
            Nudge();
        else
            Dispatcher.UIThread.Post(Nudge);
    }

    void Nudge()
    {
        // Updates arriving after Stop are dropped.
        if (_cts == null) return;

        // Restarted rather than left to run, so one read follows the whole burst of update events.
        _fills.Stop();
        _fills.Start();
    }

    void Raise(PortfolioPart part, bool loading, bool manual, Exception? error = null)
    {
        // Recorded before the events below, which read it, so a page asking while its part loads is told.
        _loading[part] = loading;
        var args = new PortfolioChangedEventArgs { Part = part, IsLoading = loading, Manual = manual, Error = error };

        // Raised on the spot when already on the UI thread, so handlers see the loading state at
        // once. Otherwise it is posted there.
        if (Dispatcher.UIThread.CheckAccess())
            Changed?.Invoke(this, args);
        else
            Dispatcher.UIThread.Post(() => Changed?.Invoke(this, args));
    }
}
