/*
 * Builds per-runner chart lines for one market from the implied probabilities of best back and
 * lay, plus public trades. Start hooks the session's market manager and stock, records an opening
 * tick per runner and requests the cloud history. Live book changes and trades are stored under
 * one lock and set a changed flag that the window reads through TakeChanged. Fill joins the cloud
 * history from before Opened with the stored live data into the caller's lists. Dispose cancels a
 * pending history load and unhooks the events taken in Start.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using NLog;
using GalmeLia.App.Cloud;
using GalmeLia.App.Managers.Sessions;
using GalmeLia.App.Services.Tennis;
using GalmeLia.Stock.Markets;
using GalmeLia.Stock.Orders;
using GalmeLia.Stock.Stream;
using GalmeLia.Themes.Charts;

namespace GalmeLia.App.Windows.MarketWindows;

/*
 * The probability and trade line of a tennis market for the chart. Ticks and public
 * trades seen while the window is open are kept here; the cloud's history fills in
 * what came before the window was opened.
 */
public sealed class MarketChartFeed : IDisposable
{
    private readonly StockMarket _market;
    private readonly IStockSession _session;
    private readonly ITennisScoreManager _cloud;
    private readonly ILogger _logger;
    /// <summary>
    /// Guards _ticks, _trades, _history and _changed, which are reached from the event handlers,
    /// the history load and Fill.
    /// </summary>
    private readonly Lock _lock = new();
    /// <summary>
    /// Live ticks per runner id, in arrival order.
    /// </summary>
    private readonly Dictionary<string, List<TennisTick>> _ticks = new(StringComparer.Ordinal);
    /// <summary>
    /// Live public trades per runner id, stamped with the time they arrived.
    /// </summary>
    private readonly Dictionary<string, List<TennisChartTrade>> _trades = new(StringComparer.Ordinal);
    private readonly CancellationTokenSource _life = new();

    private StockMarketManager? _markets;
    private GalmeLia.Stock.IStock? _stock;
    private CloudTennisHistory? _history;
    /// <summary>
    /// Set by every stored change and cleared by TakeChanged.
    /// </summary>
    private bool _changed;

    /* The cloud's history is used only before this time. */
    public long Opened { get; } = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();

    public MarketChartFeed(StockMarket market,
        IStockSession session,
        ITennisScoreManager cloud,
        ILogger logger)
    {
        _market = market;
        _session = session;
        _cloud = cloud;
        _logger = logger;
    }

    public event Action<string, long>? Ticked;

    /* The cloud history last loaded for this market. */
    public CloudTennisHistory? History
    {
        get { lock (_lock) return _history; }
    }

    public void Start()
    {
        // Stock and manager are captured once, so Dispose unhooks from the same instances even if
        // the session's current ones change.
        _stock = _session.Current;
        _markets = _session.Markets;

        if (_markets is not null)
        {
            _markets.PriceChanged += OnBookChanged;
            _markets.OrderChanged += OnOrderChanged;
        }

        if (_stock is not null)
            _stock.PriceUpdated += OnPriceUpdated;

        // Seeds each runner's line with the book as it stands when the chart opens.
        foreach (var runner in _market.Runners)
            AddTick(runner);

        // Fire and forget; a failure is only logged.
        _ = LoadHistoryAsync(null);
    }

    /* Loads the cloud's history for this market, optionally for a linked Betfair event. */
    public async Task LoadHistoryAsync(string? betfairEventId)
    {
        if (_stock is null || _life.IsCancellationRequested)
            return;

        var ct = _life.Token;
        var stock = _stock.Type.ToString();

        _logger.Info($"[MCF][LoadHistory] {_market.Id} betfair {betfairEventId} asked");

        CloudReply<CloudTennisHistory> reply;
        try
        {
            // Runs on the thread pool with the window's token; a cancellation before or during the
            // call is caught below.
            reply = await Task.Run(() => _cloud.GetHistoryAsync(stock, _market.Id, betfairEventId, ct), ct);
        }
        catch (OperationCanceledException)
        {
            return;
        }
        catch (Exception ex)
        {
            _logger.Warn(ex, $"[MCF][LoadHistory] {_market.Id} failed");
            return;
        }

        // Dispose may cancel without the call throwing; the reply is then dropped.
        if (ct.IsCancellationRequested)
        {
            _logger.Info($"[MCF][LoadHistory] {_market.Id} answered after the chart closed, dropped");
            return;
        }

        if (reply.Value is not { } history)
        {
            _logger.Info($"[MCF][LoadHistory] {_market.Id} no history: {reply.Error}");
            return;
        }

        lock (_lock)
        {
            // Replaces any earlier history, so a later call with a Betfair event id overrides the
            // first load.
            _history = history;
            _changed = true;
        }

        _logger.Info($"[MCF][LoadHistory] {_market.Id} betfair {betfairEventId}: {history.Ticks.Count} ticks, {history.Trades.Count} trades, {history.Scores.Count}+{history.BetfairScores.Count} scores");
    }

    /* True once after anything changed, then reset, so the window repaints only then. */
    public bool TakeChanged()
    {
        lock (_lock)
        {
            var changed = _changed;
            _changed = false;
            return changed;
        }
    }

    /* A runner's line: the cloud's history from before the window opened, then the
       ticks and trades seen since. */
    public void Fill(string runnerId, List<TennisTick> ticks, List<TennisChartTrade> trades)
    {
        // Appends to the caller's lists without clearing them. The whole copy runs under the lock,
        // so no live tick lands between the history part and the live part.
        lock (_lock)
        {
            AddHistory(runnerId, ticks, trades);

            if (_ticks.TryGetValue(runnerId, out var stored))
                ticks.AddRange(stored);

            if (_trades.TryGetValue(runnerId, out var traded))
                trades.AddRange(traded);
        }
    }

    private void OnBookChanged(StockMarket market, StockPriceUpdate update)
    {
        // Only this market's book changes add ticks; each change re-reads every runner.
        if (market != _market)
            return;

        foreach (var runner in _market.Runners)
            AddTick(runner);
    }

    /* An order change on this market asks for a repaint. */
    private void OnOrderChanged(StockMarket market, StockOrder order)
    {
        if (market != _market)
            return;

        lock (_lock)
            _changed = true;
    }

    private void AddTick(GalmeLia.Stock.Markets.StockRunner runner)
    {
        // Odds become implied percentages: best back 2.5 gives 40 and best lay 2.52 about 39.68.
        var tick = new TennisTick(DateTimeOffset.UtcNow.ToUnixTimeMilliseconds(),
            Probability(runner.Book.BestBack),
            Probability(runner.Book.BestLay));

        lock (_lock)
        {
            if (!_ticks.TryGetValue(runner.Id, out var ticks))
            {
                ticks = [];
                _ticks[runner.Id] = ticks;
            }

            /* A tick that repeats the last back and lay adds nothing. */
            if (ticks.Count > 0)
            {
                var last = ticks[^1];

                if (last.Back == tick.Back && last.Lay == tick.Lay)
                    return;
            }

            ticks.Add(tick);
            _changed = true;
        }

        // Raised outside the lock, and only when a tick was stored.
        Ticked?.Invoke(runner.Id, tick.Time);
    }

    private void OnPriceUpdated(StockPriceUpdate update)
    {
        // Updates for other markets, or with no public trades, change nothing.
        if (update.MarketId != _market.Id || update.PublicTrades.Count == 0)
            return;

        lock (_lock)
        {
            foreach (var trade in update.PublicTrades)
            {
                if (!_trades.TryGetValue(trade.RunnerId, out var trades))
                {
                    trades = [];
                    _trades[trade.RunnerId] = trades;
                }

                // Stamped with the local receive time, not with a time carried by the trade.
                trades.Add(new TennisChartTrade(
                    DateTimeOffset.UtcNow.ToUnixTimeMilliseconds(),
                    (double)trade.Price,
                    (double)trade.Size,
                    trade.Side == StockSide.Back));
            }

            _changed = true;
        }
    }

    private void AddHistory(string runnerId, List<TennisTick> ticks, List<TennisChartTrade> trades)
    {
        if (_history is not { } history)
            return;

        var favourite = history.Favourite == runnerId;

        /* The other runner of a two-runner market reads the favourite's line inverted. */
        var turned = !favourite && history.Favourite is not null && _market.Runners.Count == 2;

        // Runners other than the favourite get nothing unless the market has exactly two, and
        // nothing at all when the history names no favourite.
        if (!favourite && !turned)
            return;

        foreach (var cloud in history.Ticks)
        {
            // Stops at the first tick at or after Opened, so it relies on history ticks being in
            // time order; later ticks come from the live store.
            if (cloud.Ms >= Opened)
                break;

            var back = Probability(cloud.Back);
            var lay = Probability(cloud.Lay);

            // Inverted, back and lay swap: favourite back 1.25 (80) and lay 1.27 (about 78.74)
            // give the other runner back about 21.26 and lay 20.
            ticks.Add(turned
                ? new TennisTick(cloud.Ms, Complement(lay), Complement(back))
                : new TennisTick(cloud.Ms, back, lay));
        }

        foreach (var cloud in history.Trades)
        {
            // Trades at or after Opened are skipped. Odds at or below 1 are skipped too, since
            // p/(p-1) below would divide by zero or turn negative.
            if (cloud.Ms >= Opened || cloud.Price <= 1m)
                continue;

            if (turned)
            {
                // Odds on the other outcome: 1.25 becomes 1.25/0.25 = 5, matching 80% against 20%;
                // the side is flipped as well.
                var decimaled = (double)cloud.Price / ((double)cloud.Price - 1d);

                trades.Add(new TennisChartTrade(cloud.Ms, decimaled, (double)cloud.Size, !cloud.IsBack));
            }
            else
            {
                trades.Add(new TennisChartTrade(cloud.Ms, (double)cloud.Price, (double)cloud.Size, cloud.IsBack));
            }
        }
    }

    /* The other runner's probability, as a percentage. */
    private static double? Complement(double? probability) =>
        probability is { } p ? 100d - p : null;

    /// <summary>
    /// Implied probability in percent; null for missing, zero or negative odds.
    /// </summary>
    private static double? Probability(decimal? odds) =>
        odds is { } value && value > 0 ? 100d / (double)value : null;

    public void Dispose()
    {
        // Cancelled first so a history load in flight drops its reply.
        _life.Cancel();

        if (_markets is not null)
        {
            _markets.PriceChanged -= OnBookChanged;
            _markets.OrderChanged -= OnOrderChanged;
        }

        if (_stock is not null)
            _stock.PriceUpdated -= OnPriceUpdated;

        _life.Dispose();
    }
}
