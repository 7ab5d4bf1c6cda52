using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Globalization;
using Avalonia.Threading;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using NLog;
using Polymarket.Engine.TennisPoint;
using GalmeLia.App.Automation;
using GalmeLia.App.Cloud;
using GalmeLia.App.Docks.Tables;
using GalmeLia.App.Localization;
using GalmeLia.App.Managers.Sessions;
using GalmeLia.App.Services.Tennis;
using GalmeLia.App.Views.GameViews;
using GalmeLia.App.Windows.LadderWindows.LadderViews.ViewModels;
using GalmeLia.App.Windows.MarketWindows;
using GalmeLia.App.Windows.TennisWindows.Models;
using GalmeLia.Engine.Executors;
using GalmeLia.Engine.Orders;
using GalmeLia.Engine.Tasks;
using GalmeLia.Engine.Workers;
using GalmeLia.Stock;
using GalmeLia.Stock.Games;
using GalmeLia.Stock.Stream;
using GalmeLia.Stock.Markets;
using GalmeLia.Themes.Charts;

namespace GalmeLia.App.Windows.TennisWindows;

/// <summary>The live tennis window: the runner ladder, a price chart with the match score, a point table and the
/// tennis-point bot. Picking a row in the table moves the chart's cursor.</summary>
public sealed partial class TennisWindowViewModel : ObservableObject, IDisposable
{
    // The chart redraws at most once a second.
    private static readonly TimeSpan ChartEvery = TimeSpan.FromSeconds(1);

    // How much of the time before kickoff the chart keeps.
    private static readonly TimeSpan PreLive = TimeSpan.FromMinutes(3);

    private const string InPlayPhase = "InPlay";
    private const string HomeServeCode = "h";
    private const string AwayServeCode = "a";
    private const string NoPrice = "—";

    private const double TimeWidth = 70;
    private const double NarrowWidth = 42;
    private const double WideWidth = 60;

    /// <summary>
    /// This lock guards the live scores, the dirty flag and the player names.
    /// </summary>
    private readonly Lock _lock = new();
    private readonly List<TennisChartScore> _scores = [];
    private readonly StockMarket _market;
    private readonly IStockSession _session;
    private readonly IAutomationService _automation;
    private readonly AppEngineScores _engineScores;
    private readonly ILogger _logger;
    private readonly MarketChartFeed _feed;
    private readonly DispatcherTimer _chartTimer;
    private readonly CancellationTokenSource _life = new();
    private IStock? _stock;
    private bool _chartDirty;
    private string? _homeName;
    private string? _awayName;
    private EngineTask? _botTask;
    private string? _selectedRunnerId;

    [ObservableProperty] private TennisActionRow? _selectedAction;
    [ObservableProperty] private RunnerLadderColumn? _selectedColumn;
    [ObservableProperty] private TennisChartData? _chart;
    [ObservableProperty] private long? _markTime;
    [ObservableProperty] private bool _botRunning;
    [ObservableProperty] private string _scoreSource = string.Empty;

    /// <summary>The bot's live state line — rebuilt on every engine change.</summary>
    [ObservableProperty] private string _botStatus = string.Empty;

    public TennisWindowViewModel(
        LadderViewModel ladder,
        StockMarket market,
        IStockSession session,
        ITennisScoreManager betfair,
        IAutomationService automation,
        AppEngineScores engineScores,
        GalmeLia.App.Audio.ISoundService sounds,
        ILogger logger)
    {
        _automation = automation;
        _engineScores = engineScores;
        Ladder = ladder;

        // Names are taken only for a two-runner market. Otherwise they stay null until a score
        // supplies them.
        Board = new GameBoardModel
        {
            Sounds = sounds,
            IsTennis = true,
            HomeName = market.Runners.Count == 2 ? market.Runners[0].Title : null,
            AwayName = market.Runners.Count == 2 ? market.Runners[1].Title : null,
        };

        _market = market;
        _session = session;
        _logger = logger;
        _feed = new MarketChartFeed(market, session, betfair, logger);
        Betfair = new BetfairTennisLink(market, betfair, logger);
        Title = market.Event.Name ?? market.Name ?? market.Id;
        Ladder.AllColumns.CollectionChanged += OnColumnsChanged;

        _chartTimer = new DispatcherTimer { Interval = ChartEvery };
        _chartTimer.Tick += OnChartTick;

        Points = new TableModel(PointColumns());
        Log = new TennisTradeLog(market);
        Points.PropertyChanged += OnPointPicked;

        if (market.Runners.Count == 2)
        {
            _homeName = market.Runners[0].Title;
            _awayName = market.Runners[1].Title;
        }
    }

    /// <summary>The point table: one row per score reading, newest first.</summary>
    public TableModel Points { get; }

    /// <summary>Account-wide running trade log, grouped by task and scoped by market.</summary>
    public TennisTradeLog Log { get; }
    public string Title { get; }
    public LadderViewModel Ladder { get; }
    public ObservableCollection<RunnerLadderColumn> Columns => Ladder.AllColumns;
    public BetfairTennisLink Betfair { get; }
    public GameBoardModel Board { get; }
    public TennisPointTaskSetting BotSetting { get; } = new();

    public ObservableCollection<TennisColumn> ActionColumns { get; } =
    [
        new(92, "Time", null),
        new(12, "", "#cbd5e1"),
        new(24, "Task", null),
        new(12, "", "#f59e0b"),
        new(20, "", null),
        new(96, "Score", null),
        new(12, "", "#ef4444"),
        new(40, "Mkt", null),
        new(44, "Back", null),
        new(44, "Lay", null),
        new(28, "Spr", null),
        new(12, "", "#3b82f6"),
        new(84, "Position", null),
        new(52, "Close", null),
        new(12, "", "#a855f7"),
        new(24, "Role", null),
        new(12, "", "#eab308"),
        new(20, "", null),
        new(24, "Side", null),
        new(44, "Price", null),
        new(44, "Size", null),
        new(76, "Bet", null),
        new(12, "", "#22c55e"),
        new(48, "Match", null),
        new(44, "Avg", null),
    ];

    partial void OnSelectedActionChanged(TennisActionRow? value)
    {
        // Clearing the selection keeps the last mark.
        if (value is not null)
            MarkTime = value.Time;
    }

    partial void OnSelectedColumnChanged(RunnerLadderColumn? value)
    {
        // The chart is redrawn on the next tick for the newly selected runner.
        _selectedRunnerId = value?.RunnerId;
        using (_lock.EnterScope())
            _chartDirty = true;
    }

    [RelayCommand]
    private async Task StartBotAsync()
    {
        // This keeps a second click from starting a second task for the same window.
        if (BotRunning)
            return;
        
        if (_automation.Host is null)
        {
            BotStatus = Loc.T("Tennis_Bot_NoEngine");
            return;
        }

        if (Betfair.Linked is null || HomeRunnerId() is null)
        {
            BotStatus = Loc.T("Tennis_Bot_NoScore");
            return;
        }

        // The target is fixed when the bot starts. A later change of favourite does not move the
        // running bot.
        var target = FavouriteRunnerId();
        if (target is null)
        {
            BotStatus = Loc.T("Tennis_Bot_NoFavourite");
            return;
        }

        // The bot trades the favourite; everything else comes from the form.
        var setting = new TennisPointTaskSetting
        {
            Name = Title,
            EventId = _market.Event.Id,
            MarketId = _market.Id,
            RunnerId = target,
            Size = BotSetting.Size,
            AsMaker = BotSetting.AsMaker,
            MinOdds = BotSetting.MinOdds,
            MaxOdds = BotSetting.MaxOdds,
            MaxSpreadTicks = BotSetting.MaxSpreadTicks,
            MinEdgeTicks = BotSetting.MinEdgeTicks,
            ServeOnly = BotSetting.ServeOnly,
            TargetOffsetTicks = BotSetting.TargetOffsetTicks,
            ServeBase = BotSetting.ServeBase,
            BestOfFive = BotSetting.BestOfFive,
        };
        // The window selects market and target — the size and the prices keep what the form said.
        BotSetting.MarketId = setting.MarketId;
        BotSetting.RunnerId = setting.RunnerId;
        _logger.Info($"[TW][StartBot] {Title}: favourite {target}, size {setting.Size}, odds {setting.MinOdds}-{setting.MaxOdds}");
        
        var task = await _automation.StartTaskAsync(setting);
        
        if (task is null)
        {
            BotStatus = Loc.T("Bot_StartFailed");
            return;
        }
        
        _botTask = task;
        BotRunning = true;
        UpdateBot();
    }

    [RelayCommand]
    private async Task StopBotAsync()
    {
        if (_botTask is not { Id: var taskId })
            return;

        _logger.Info($"[TW][StopBot] {Title}: task {taskId}");
        await _automation.StopTaskAsync(taskId);
        UpdateBot();
    }

    /// <summary>
    /// The update is posted so that it always runs on the UI thread, whichever thread raises
    /// Changed.
    /// </summary>
    private void OnEngineChanged() => Dispatcher.UIThread.Post(UpdateBot);

    private void UpdateBot()
    {
        if (_botTask is not { Id: var taskId })
            return;
        
        // If several entries share the id, the last one is used. A finished task has left the host,
        // so the one this window started gives its final status.
        var task = (_automation.Host?.Tasks ?? Array.Empty<EngineTask>()).LastOrDefault(t => t.Id == taskId) ?? _botTask;
        
        decimal pnl = 0;
        EngineExecutor? latest = null;
        
        foreach (var worker in task.Workers.Values)
        {
            pnl += worker.Pnl;
            
            foreach (var executor in worker.Executors.Values)
            {
                // The executor with the highest Id counts as the latest. Only a failure of that
                // executor's current order reaches the status line.
                if (latest is null || executor.Id > latest.Id)
                    latest = executor;
            }
        }
        
        BotRunning = !task.Status.IsFinished();
        // The localisation key is built from the status name, so every status needs a matching
        // key.
        var line = Loc.T($"Bot_Status_{task.Status}") + " · "
                   + string.Format(CultureInfo.InvariantCulture, Loc.T("Tennis_Bot_Pnl"), pnl.ToString("0.00", CultureInfo.InvariantCulture));

        if (latest is { Status: EngineExecutorStatus.Failed, Current: { } order } && order.Error is { Length: > 0 } error)
        {
            line += " · " + error;
        }

        BotStatus = line;
    }
    
    /// <summary>The runner with the lowest Back price. No usable price is no signal, so there is no choice rather
    /// than a guess.</summary>
    private string? FavouriteRunnerId() =>
        _market.Runners.Where(r => r.Book.BestBack is > 0)
            .OrderBy(r => r.Book.BestBack)
            .FirstOrDefault()?.Id;

    /// <summary>The runner the linked Betfair match calls home; none without a link.</summary>
    private string? HomeRunnerId() =>
        Betfair.HomeRunnerId();

    public async Task StartAsync()
    {
        // The session's stock is captured once so that Dispose unsubscribes from the same instance
        // it subscribed to.
        _stock = _session.Current;
        if (_stock is not null)
            _stock.GameUpdated += OnGameUpdated;
        _chartTimer.Start();
        _automation.Changed += OnEngineChanged;

        _feed.Ticked += OnFeedTicked;
        _feed.Start();

        Betfair.LinkChanged += OnLinkChanged;
        Betfair.ScoreChanged += ApplyBetfair;
        Betfair.Start();

        // The call resumes on the UI context, so the code below runs on the UI thread.
        await Ladder.OnAttached().ConfigureAwait(true);

        // The window may have closed while the ladder attached.
        if (_life.IsCancellationRequested)
        {
            _logger.Info($"[TWV][StartAsync] {_market.Id} closed while starting");
            return;
        }

        // Follow the match's live score where the exchange streams it.
        if (_stock is not null && _market.Event.GameId is { Length: > 0 } gameId && _stock.Supports(StockCapability.GameStream))
        {
            try
            {
                await _stock.SubscribeGamesAsync([gameId], _life.Token).ConfigureAwait(true);
            }
            catch (Exception ex)
            {
                // A failed subscription is only logged. The window carries on without the
                // exchange's live score.
                _logger.Warn(ex, $"[TWV][StartAsync] {_market.Id} failed to follow game {gameId}");
            }
        }
    }

    public void Dispose()
    {
        // Cancel comes first so that a StartAsync still waiting on the ladder returns early and an
        // in-flight game subscription is aborted.
        _life.Cancel();
        _chartTimer.Stop();
        _chartTimer.Tick -= OnChartTick;
        _automation.Changed -= OnEngineChanged;

        Betfair.LinkChanged -= OnLinkChanged;
        Betfair.ScoreChanged -= ApplyBetfair;
        Betfair.Dispose();
        Points.PropertyChanged -= OnPointPicked;

        _feed.Ticked -= OnFeedTicked;
        _feed.Dispose();
        Ladder.AllColumns.CollectionChanged -= OnColumnsChanged;
        if (_stock is not null)
            _stock.GameUpdated -= OnGameUpdated;
        Ladder.Close();
        _life.Dispose();
    }

    /// <summary>A different Betfair match means a different score, so the scores shown are dropped and the new
    /// match's history is loaded.</summary>
    private void OnLinkChanged(CloudTennisMatch? match)
    {
        using (_lock.EnterScope())
        {
            // Live readings from the previous match are cleared under the lock, because the chart
            // tick reads them there.
            _scores.Clear();
            _chartDirty = true;
        }

        if (match is not null)
        {
            // The load is not awaited, so the handler returns at once.
            _feed.LoadHistoryAsync(match.EventId);
        }
    }

    private void OnColumnsChanged(object? sender, NotifyCollectionChangedEventArgs e)
    {
        // Select the favourite once the first columns arrive.
        if (SelectedColumn is null && Columns.Count > 0)
            SelectedColumn = Favourite();
    }

    /// <summary>The column whose runner has the lowest price (best Lay, else best Back). Chosen while nothing is
    /// selected, so the chart opens on the favourite's price line.</summary>
    private RunnerLadderColumn Favourite()
    {
        var favourite = Columns[0];
        double? nearest = null;

        // Ties keep the earlier column, because an equal value is skipped. If no runner has a
        // price, the first column is returned. The caller guarantees there is at least one column.
        foreach (var column in Columns)
        {
            var price = _market.Runner(column.RunnerId)?.Book is StockBook book
                ? (double?)(book.BestLay ?? book.BestBack) : null;
            if (price is not { } p)
                continue;

            if (nearest is not null && p >= nearest)
                continue;

            favourite = column;
            nearest = p;
        }

        return favourite;
    }

    private void OnFeedTicked(string runnerId, long time)
    {
        // Only the selected runner's prices go into the log, recorded on their own tick.
        if (runnerId != _selectedRunnerId)
            return;

        // The score is read when the post runs, so the price is logged against the newest score at
        // that moment.
        Dispatcher.UIThread.Post(() => Log.AddPrice(time, CurrentScore()));
    }

    /// <summary>The latest score as text, or empty before any.</summary>
    private string CurrentScore()
    {
        using (_lock.EnterScope())
            return _scores.Count > 0 ? TennisTradeLog.ScoreText(_scores[^1]) : string.Empty;
    }

    // Runs on every chart tick, so the trades and orders behind a journal row appear without a button.
    private void SyncLog()
    {
        // The score is read once so that the engine rows and the column rows carry the same score.
        var score = CurrentScore();

        // Engine journal rows are synced only while this window has started a bot.
        if (_botTask is { Id: var taskId })
            Log.SyncEngine(_automation.Journal.Snapshot(), taskId, score);

        Log.Sync(
            SelectedColumn?.RunnerId,
            SelectedColumn?.Cards ?? Array.Empty<GalmeLia.App.Views.OwnOrderViews.OwnOrderViewModel>(),
            SelectedColumn?.Trades ?? new ObservableCollection<GalmeLia.App.Views.TradeViews.TradeViewModel>(),
            score);
    }

    private void OnGameUpdated(StockGameUpdate update)
    {
        // A linked Betfair score takes precedence over the exchange's own.
        if (Betfair.Linked?.Score is not null || update.GameId != _market.Event.GameId || update.Board is not { } board)
            return;

        // Who serves now.
        var server = string.Empty;

        if (board.Home.IsServing)
            server = HomeServeCode;
        else if (board.Away.IsServing)
            server = AwayServeCode;

        var score = new TennisChartScore(
            DateTimeOffset.UtcNow.ToUnixTimeMilliseconds(),
            board.Phase.ToString(),
            board.CurrentSet,
            board.Home.Sets,
            board.Away.Sets,
            board.Home.Games,
            board.Away.Games,
            board.Home.Score ?? string.Empty,
            board.Away.Score ?? string.Empty,
            server);

        Dispatcher.UIThread.Post(() =>
        {
            // This is checked again on the UI thread because a Betfair score can arrive between
            // the check above and this post running.
            if (Betfair.Linked?.Score is not null)
                return;

            SetNames(update.HomeTeam, update.AwayTeam);
            ScoreSource = "Polymarket";
            Board.Apply(update);
            AddScore(score);
        });
    }

    /// <summary>Takes a Betfair score into the board, the chart and the engine's score registry.</summary>
    private void ApplyBetfair(CloudTennisMatch match)
    {
        if (match.Score is not { } score)
            return;

        ScoreSource = "Betfair";
        SetNames(match.Home, match.Away);
        Board.Apply(match.ToGameUpdate(score));

        // The timestamp is the match's own point time; missing points are stored as empty.
        var stamped = new TennisChartScore(score.Ms, score.Phase, score.Set, score.HomeSets, score.AwaySets, score.HomeGames, score.AwayGames, score.HomePoints ?? string.Empty,
                                           score.AwayPoints ?? string.Empty, score.Serve);
        AddScore(stamped);

        // The engine reads the score by market, against the Betfair home runner.
        if (HomeRunnerId() is { } homeId)
            _engineScores.Publish(_market.Id, homeId, stamped);
    }

    private void SetNames(string? home, string? away)
    {
        using (_lock.EnterScope())
        {
            // A blank name never overwrites a known one.
            if (!string.IsNullOrWhiteSpace(home)) _homeName = home;
            if (!string.IsNullOrWhiteSpace(away)) _awayName = away;
            _chartDirty = true;
        }
    }

    private void AddScore(TennisChartScore score)
    {
        TennisChartScore? previous;
        using (_lock.EnterScope())
        {
            // An unchanged reading adds nothing.
            if (_scores.Count > 0 && Same(_scores[^1], score)) return;

            previous = _scores.Count > 0 ? _scores[^1] : null;
            _scores.Add(score);
            _chartDirty = true;
        }

        // This is called outside the lock. The previous reading is null for the first score.
        Log.AddScore(previous, score, TennisTradeLog.ScoreText(score));
    }

    private void OnChartTick(object? sender, EventArgs e)
    {
        // Before the chart's early-out: a trade or an order can arrive while no price tick has any new data.
        SyncLog();

        TennisChartData data;
        // The feed is read outside the lock on every tick, including ticks where nothing is
        // redrawn.
        var fairChanged = _feed.TakeChanged();
        
        using (_lock.EnterScope())
        {
            // Nothing has changed since the chart was drawn, so redrawing it would be the same picture.
            if (!_chartDirty && !fairChanged)
                return;

            _chartDirty = false;

            var now = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
            var runnerId = SelectedColumn?.RunnerId ?? string.Empty;
            
            var ticks = new List<TennisTick>();
            var trades = new List<TennisChartTrade>();
            var scores = new List<TennisChartScore>();

            // The match's history comes first, then the scores heard live.
            AddHistoryScores(scores);
            _feed.Fill(runnerId, ticks, trades);
            scores.AddRange(_scores);

            // The chart starts at the earliest of the page's open, the first tick and the first score, but no
            // further back than the pre-live span before kickoff.
            var opened = _feed.Opened;
            if (ticks.Count > 0)
                opened = Math.Min(opened, ticks[0].Time);

            if (scores.Count > 0)
                opened = Math.Min(opened, scores[0].Time);

            var kickoff = Kickoff(scores);
            if (kickoff is { } start)
                opened = Math.Max(opened, start - (long)PreLive.TotalMilliseconds);

            data = new TennisChartData(
                ticks,
                trades,
                scores,
                kickoff,
                opened,
                Math.Max(now, opened + 1),
                SelectedColumn?.Title,
                _homeName,
                _awayName,
                Array.Empty<TennisFair>(),
                null,
                null);
        }

        Chart = data;
        Points.Sync(PointRows(data));
    }

    private void AddHistoryScores(List<TennisChartScore> scores)
    {
        if (_feed.History is not { } history)
            return;

        // Only the history before the first live reading; the live list covers the rest.
        var heard = _scores.Count > 0 ? _scores[0].Time : long.MaxValue;
        var betfair = history.Scores;

        // A linked Betfair match draws the Betfair scores where the history has them.
        if (Betfair.Linked is not null && history.BetfairScores.Count > 0)
            betfair = history.BetfairScores;
        
        foreach (var score in betfair)
        {
            if (score.Ms < heard)
                scores.Add(new TennisChartScore(score.Ms, score.Phase, score.Set, score.HomeSets, score.AwaySets, score.HomeGames, score.AwayGames, score.HomePoints, score.AwayPoints, score.Serve));
        }
    }

    /// <summary>The time of the first in-play reading, if there is one.</summary>
    private static long? Kickoff(List<TennisChartScore> scores)
    {
        // This returns the first in-play reading in list order: history first, then live. Both
        // sources must spell the phase exactly as InPlayPhase.
        foreach (var score in scores)
        {
            if (score.Phase == InPlayPhase)
                return score.Time;
        }

        return null;
    }

    private void OnPointPicked(object? sender, PropertyChangedEventArgs e)
    {
        if (e.PropertyName != nameof(Points.SelectedRow))
            return;

        if (Points.SelectedKey is long time)
            MarkTime = time;
    }

    /// <summary>The point table's columns.</summary>
    private static IReadOnlyList<TableColumn> PointColumns() =>
    [
        new(Loc.T("Tennis_Col_Time"), TimeWidth),
        new(Loc.T("Tennis_Col_Set"), NarrowWidth),
        new(Loc.T("Tennis_Col_Games"), NarrowWidth),
        new(Loc.T("Tennis_Col_Points"), WideWidth),
        new(Loc.T("Tennis_Col_Serve"), 102),
        new(Loc.T("Tennis_Col_Back"), NarrowWidth),
        new(Loc.T("Tennis_Col_Lay"), NarrowWidth),
        new(Loc.T("Tennis_Col_Delta"), WideWidth),
    ];

    /// <summary>One row per score time, newest first. <see cref="TableEntry.Key"/> is the time so the selection
    /// survives a re-sort. The delta is the Back odds gained or lost against the row before, so the first one has
    /// nothing to compare with.</summary>
    private static List<TableEntry> PointRows(TennisChartData data)
    {
        var rows = new List<TableEntry>(data.Scores.Count);

        var scores = new HashSet<long>();
        var index = 0;
        TennisTick? tick = null;
        double? previous = null;

        foreach (var score in data.Scores)
        {
            // Keys must be unique because the row key is the score time. A second reading with the
            // same millisecond is dropped, and the first one wins.
            if (!scores.Add(score.Time))
                continue;

            // The price at a score is the last tick at or before it.
            while (index < data.Ticks.Count && data.Ticks[index].Time <= score.Time)
            {
                tick = data.Ticks[index];
                index++;
            }

            var back = Odds(tick?.Back);
            var lay = Odds(tick?.Lay);
            // The delta compares with the last row that had a Back price, not just the row before.
            // For example, 2.20 then a row without a price then 2.50 gives "+0.30" on the third
            // row. Equal prices give "0.00".
            var delta = back is { } price && previous is { } before ? (price - before).ToString("+0.00;-0.00;0.00", CultureInfo.InvariantCulture) : string.Empty;

            if (back is not null)
                previous = back;

            // Times are shown in UTC.
            var stamp = DateTimeOffset.FromUnixTimeMilliseconds(score.Time).UtcDateTime;
            var time = stamp.ToString("HH:mm:ss", CultureInfo.InvariantCulture);
            // The points cell is empty only when both sides are empty.
            var points = score.HomePoints.Length > 0 || score.AwayPoints.Length > 0 ? $"{score.HomePoints}-{score.AwayPoints}" : string.Empty;
            // Any serve code other than the two known ones leaves the serve cell empty.
            var serve = score.Serve == HomeServeCode ? data.HomeName : score.Serve == AwayServeCode ? data.AwayName : null;

            // Missing games show as 0 and a missing set as an empty cell.
            rows.Add(new TableEntry(score.Time, [time, score.Set?.ToString(CultureInfo.InvariantCulture) ?? string.Empty, $"{score.HomeGames ?? 0}-{score.AwayGames ?? 0}", points, serve ?? string.Empty, Text(back), Text(lay), delta]));
        }

        // Rows are built oldest first so that the tick walk and the delta run forward, then
        // flipped to show the newest first.
        rows.Reverse();
        return rows;
    }

    /// <summary>
    /// Back and Lay are stored as percent probabilities and shown as decimal odds, so 40 becomes
    /// 100 / 40 = 2.50. A missing, zero or negative value gives null, which shows as the dash.
    /// </summary>
    private static double? Odds(double? probability) => probability is > 0 ? 100.0 / probability.Value : null;

    private static string Text(double? odds) => odds?.ToString("0.00", CultureInfo.InvariantCulture) ?? NoPrice;

    private static bool Same(TennisChartScore a, TennisChartScore b) => a.Phase == b.Phase && a.Set == b.Set && a.HomeSets == b.HomeSets && a.AwaySets == b.AwaySets && a.HomeGames == b.HomeGames
                                                                                                            && a.AwayGames == b.AwayGames && a.HomePoints == b.HomePoints && a.AwayPoints == b.AwayPoints
                                                                                                            && a.Serve == b.Serve;
}
