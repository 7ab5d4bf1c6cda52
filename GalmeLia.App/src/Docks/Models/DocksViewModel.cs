/*
 * Turns the current ladder pick into draft Limit tasks, starts and stops them through the
 * automation service, and mirrors the engine's tasks, workers, orders and journal into the tables
 * plus a price chart. Both the one-second timer and the service's Changed event end in Refresh,
 * which rebuilds every table through TableModel.Sync so each selection survives by its row key.
 * Picking a task row also triggers Refresh, so the properties table and the chart follow the
 * selection. Engine tasks this window did not start are adopted as rows keyed by their id. Dispose
 * stops the timer and unhooks the engine event.
 */
using System.Globalization;
using Avalonia.Threading;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using GalmeLia.App.Automation;
using GalmeLia.App.Docks.Tables;
using GalmeLia.App.Windows.LadderWindows;
using GalmeLia.Engine.Tasks;
using GalmeLia.Engine.Workers;
using GalmeLia.Stock.Markets;
using GalmeLia.Stock.Orders;
using GalmeLia.Themes.Charts;

namespace GalmeLia.App.Docks.Models;

/// <summary>
/// The bot workbench: tasks made from the current ladder pick, started and stopped through the
/// engine, and the engine's tasks, workers, orders and journal as tables. Drafts are tasks not
/// started yet; they live only here.
/// </summary>
public sealed partial class DocksViewModel : ObservableObject, IDisposable
{
    /// <summary>
    /// EventRows caps both the events table and the status log; ChartTicks at one sample a second
    /// keeps an hour of prices per runner.
    /// </summary>
    private const int EventRows = 500;
    private const int ChartTicks = 3600;

    private readonly IAutomationService _automation;
    private readonly Func<LadderPick?> _pick;
    private readonly DispatcherTimer _timer = new() { Interval = TimeSpan.FromSeconds(1) };
    private readonly List<TaskItem> _items = new();
    private readonly List<TableEntry> _log = new();
    /// <summary>
    /// Decremented before use, so the first draft gets key -1, the next -2; adopted engine tasks
    /// use their own id as key instead.
    /// </summary>
    private long _nextDraft;
    private long _nextLog;

    public DocksViewModel(IAutomationService automation, Func<LadderPick?> pick)
    {
        _automation = automation;
        _pick = pick;
        // Selecting a task row refreshes at once, so Properties and the chart switch without
        // waiting for the next tick.
        Tasks.PropertyChanged += (_, e) =>
        {
            if (e.PropertyName == nameof(TableModel.SelectedRow))
                Refresh();
        };
        _automation.Changed += OnEngineChanged;
        _timer.Tick += (_, _) => Tick();
        _timer.Start();
        // A first tick fills the clock and the tables right away rather than a second later.
        Tick();
    }

    public TableModel Tasks { get; } = new([new("Id", 50), new("Name", 180), new("Type", 110), new("Status", 80), new("Workers", 60), new("P&L", 70)]);
    public TableModel Workers { get; } = new([new("Id", 50), new("Task", 50), new("Market", 120), new("Status", 90), new("P&L", 70)]);
    public TableModel Properties { get; } = new([new("Name", 140), new("Value", 200)]);
    public TableModel Orders { get; } = new([new("Task", 50), new("Executor", 60), new("Side", 50), new("Price", 60), new("Size", 60), new("Matched", 60), new("Status", 90)]);
    public TableModel Events { get; } = new([new("Time", 70), new("Task", 50), new("Kind", 80), new("Side", 50), new("Price", 60), new("Size", 60), new("Status", 110)]);
    public TableModel Log { get; } = new([new("Time", 70), new("Text", 400)]);

    [ObservableProperty] private string _clock = string.Empty;
    [ObservableProperty] private string _status = string.Empty;
    [ObservableProperty] private string _summary = string.Empty;
    [ObservableProperty] private TennisChartData? _chart;

    /// <summary>The selected task runs in the engine.</summary>
    public bool IsRunning => Selected?.Task is { } task && !task.Status.IsFinished();

    /// <summary>A task is selected that is not running: a draft, or a finished task.</summary>
    public bool IsIdle => Selected is not null && !IsRunning;

    /// <summary>
    /// The row is found again through its key, because Sync may replace the TableEntry objects on
    /// every refresh.
    /// </summary>
    private TaskItem? Selected => Tasks.SelectedKey is long key ? _items.FirstOrDefault(i => i.Key == key) : null;

    /// <summary>A draft Limit task on the runner of the current ladder: a back at its best back price.</summary>
    [RelayCommand]
    private void NewTask()
    {
        if (_pick() is not { } pick)
        {
            Say("Open a ladder to make a task from its runner");
            return;
        }

        // The back waits at the best back price, at the head of the book, rather than taking the best lay.
        var book = pick.Runner.Book;
        // A runner with only a lay price takes that lay as the back price; one with neither cannot
        // make a task.
        if ((book.BestBack ?? book.BestLay) is not { } price)
        {
            Say($"{pick.Runner.Title ?? pick.Runner.Id} has no price yet");
            return;
        }

        var setting = new LimitTaskSetting
        {
            Name = $"{pick.Market.Event.Name ?? pick.Market.Name} · {pick.Runner.Title ?? pick.Runner.Id}",
            EventId = pick.Market.Event.Id,
            MarketId = pick.Market.Id,
            RunnerId = pick.Runner.Id,
            Side = StockSide.Back,
            Price = price,
            Size = pick.Market.MinStake > 0 ? pick.Market.MinStake : 1m,
        };
        // The runner is kept with the draft so Sample can chart its prices before and after the
        // task starts.
        var item = new TaskItem(--_nextDraft, setting, pick.Runner);
        _items.Add(item);
        Say($"New task {setting.Name}");
        Refresh();
        // The new row exists only after Refresh has synced it into the table, so it is selected
        // afterwards.
        Tasks.SelectedRow = Tasks.Rows.FirstOrDefault(r => Equals(r.Key, item.Key));
    }

    [RelayCommand]
    private async Task Start()
    {
        // Adopted rows have no setting and so cannot be started from here; a running task is not
        // started twice.
        if (Selected is not { Setting: { } setting } item || IsRunning)
            return;
        if (_automation.Host is null)
        {
            Say("The engine is not running: connect a venue first");
            return;
        }

        var task = await _automation.StartTaskAsync(setting);
        // A null task means the engine did not take the setting; the row stays a draft.
        if (task is null)
        {
            Say($"Task {setting.Name} did not start");
            return;
        }

        // A finished task started again keeps its row; the row now follows the new engine task.
        item.Task = task;
        // An engine change raised while the task started may have listed it already.
        _items.RemoveAll(i => i != item && ReferenceEquals(i.Task, task));
        Say($"Task {task.Id} started");
        Refresh();
    }

    [RelayCommand]
    private async Task Stop()
    {
        // Only a task that is still unfinished is stopped.
        if (Selected?.Task is not { } task || task.Status.IsFinished())
            return;

        await _automation.StopTaskAsync(task.Id);
        Say($"Task {task.Id} stopped");
        Refresh();
    }

    [RelayCommand]
    private void DeleteTask()
    {
        // A running task cannot be deleted; a deleted task the engine still lists comes back on
        // the next Refresh as an adopted row keyed by its id.
        if (Selected is not { } item || IsRunning)
            return;

        _items.Remove(item);
        Say(item.Task is { } task ? $"Task {task.Id} deleted" : $"Draft {item.Setting?.Name} deleted");
        Refresh();
    }

    /// <summary>
    /// Changed may come from any thread, so the refresh is posted to the UI thread where the tables
    /// are bound.
    /// </summary>
    private void OnEngineChanged() => Dispatcher.UIThread.Post(Refresh);

    private void Tick()
    {
        Clock = DateTime.Now.ToString("HH:mm:ss", CultureInfo.InvariantCulture);
        Sample();
        Refresh();
    }

    /// <summary>Rebuilds every table from the engine and the drafts.</summary>
    private void Refresh()
    {
        var host = _automation.Host;
        // With no host only the drafts are listed and the engine tables come out empty.
        var running = host?.Tasks ?? Array.Empty<EngineTask>();

        // Tasks the engine runs that this window did not start (the tennis bot, a restore) are listed too.
        foreach (var task in running)
        {
            if (!_items.Any(i => ReferenceEquals(i.Task, task)))
                _items.Add(new TaskItem(task.Id, null, null) { Task = task });
        }

        Tasks.Sync([.. _items.Select(TaskRow)]);
        var selected = Selected;
        Properties.Sync(PropertyRows(selected));

        var tasks = _items.Where(i => i.Task is not null).Select(i => i.Task!).ToList();
        Workers.Sync([.. tasks.SelectMany(t => t.Workers.Values.Select(w => WorkerRow(t, w)))]);
        Orders.Sync([.. tasks.SelectMany(OrderRows)]);
        // The journal is shown newest first and cut to EventRows; rows are keyed by the journal
        // sequence.
        Events.Sync([.. _automation.Journal.Snapshot().Reverse().Take(EventRows).Select(e => new TableEntry(e.Sequence,
            [Time(e.Time), Text(e.TaskId), e.Kind.ToString(), e.Side.ToString(), Text(e.Price), Text(e.Size), e.Status + (e.Error is { Length: > 0 } error ? " · " + error : string.Empty)]))]);
        Log.Sync([.. Enumerable.Reverse(_log)]);

        // Finished tasks still count toward the task total and the summed P&L, only not toward the
        // running count.
        var live = tasks.Count(t => !t.Status.IsFinished());
        var pnl = tasks.SelectMany(t => t.Workers.Values).Sum(w => w.Pnl);
        Summary = $"{live} running · {_items.Count} tasks · P&L {Text(pnl)}";
        // Only rows that carry a runner, drafts and tasks started from them, have a chart; adopted
        // rows give null.
        Chart = selected?.Chart();
        // These two are computed from the selection, so their change is raised by hand after each
        // refresh.
        OnPropertyChanged(nameof(IsRunning));
        OnPropertyChanged(nameof(IsIdle));
    }

    /// <summary>Each draft's runner gets one price reading a second, for the chart.</summary>
    private void Sample()
    {
        var now = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
        foreach (var item in _items)
            item.Sample(now, ChartTicks);
    }

    private void Say(string text)
    {
        Status = text;
        _log.Add(new TableEntry(++_nextLog, [DateTime.Now.ToString("HH:mm:ss", CultureInfo.InvariantCulture), text]));
        // The oldest message goes once the log passes EventRows.
        if (_log.Count > EventRows)
            _log.RemoveAt(0);
    }

    private static TableEntry TaskRow(TaskItem item)
    {
        // A draft's type is its setting class name without "TaskSetting", so LimitTaskSetting
        // shows as "Limit".
        if (item.Task is not { } task)
            return new TableEntry(item.Key, ["—", item.Setting?.Name ?? string.Empty, item.Setting?.GetType().Name.Replace("TaskSetting", string.Empty) ?? string.Empty, "Draft", "0", Text(0m)]);

        return new TableEntry(item.Key, [Text(task.Id), task.Name, task.Type.ToString(), task.Status.ToString(), Text(task.Workers.Count), Text(task.Workers.Values.Sum(w => w.Pnl))]);
    }

    /// <summary>
    /// The key joins task and worker ids so the selection follows that pair across refreshes.
    /// </summary>
    private static TableEntry WorkerRow(EngineTask task, EngineWorker worker) =>
        new($"{task.Id}/{worker.Id}", [Text(worker.Id), Text(task.Id), worker.MarketId, worker.Status.ToString(), Text(worker.Pnl)]);

    private static IEnumerable<TableEntry> OrderRows(EngineTask task)
    {
        foreach (var worker in task.Workers.Values)
        {
            foreach (var executor in worker.Executors.Values)
            {
                // The loop walks an array taken from the orders rather than the live collection.
                foreach (var order in executor.Orders.ToArray())
                {
                    yield return new TableEntry($"{task.Id}/{executor.Id}/{order.Id}",
                        [Text(task.Id), Text(executor.Id), executor.Side.ToString(), Text(order.Price), Text(order.Size), Text(order.SizeMatched ?? 0m), order.Status.ToString()]);
                }
            }
        }
    }

    /// <summary>The selected task's settings, one row per property.</summary>
    private static List<TableEntry> PropertyRows(TaskItem? item)
    {
        // A draft or started draft shows its setting; an adopted task, having no setting, shows
        // the engine task's own properties.
        object? setting = item?.Setting ?? (object?)item?.Task;
        if (setting is null)
            return [];

        // Only readable, non-indexed scalar properties are listed (primitives, enums, strings,
        // decimals and nullables), each keyed by its name.
        return [.. setting.GetType().GetProperties()
            .Where(p => p.CanRead && p.GetIndexParameters().Length == 0 && (p.PropertyType.IsPrimitive || p.PropertyType.IsEnum || p.PropertyType == typeof(string) || p.PropertyType == typeof(decimal) || Nullable.GetUnderlyingType(p.PropertyType) is not null))
            .Select(p => new TableEntry(p.Name, [p.Name, Convert.ToString(p.GetValue(setting), CultureInfo.InvariantCulture) ?? string.Empty]))];
    }

    /// <summary>
    /// Journal times are UTC; SpecifyKind makes ToLocalTime convert them even when their Kind is
    /// Unspecified.
    /// </summary>
    private static string Time(DateTime utc) =>
        DateTime.SpecifyKind(utc, DateTimeKind.Utc).ToLocalTime().ToString("HH:mm:ss", CultureInfo.InvariantCulture);

    private static string Text(decimal value) => value.ToString("0.##", CultureInfo.InvariantCulture);

    private static string Text(long value) => value.ToString(CultureInfo.InvariantCulture);

    public void Dispose()
    {
        _timer.Stop();
        _automation.Changed -= OnEngineChanged;
    }

    /// <summary>One row of the task table: a draft setting, the engine task started from it, or both.</summary>
    private sealed class TaskItem(long key, EngineTaskSetting? setting, StockRunner? runner)
    {
        private readonly List<TennisTick> _ticks = new();

        public long Key { get; } = key;
        public EngineTaskSetting? Setting { get; } = setting;
        public EngineTask? Task { get; set; }

        /// <summary>
        /// Rows without a runner record nothing, so they never get a chart.
        /// </summary>
        public void Sample(long now, int capacity)
        {
            if (runner is null)
                return;

            // A runner at back 2.5 and lay 2.6 adds a tick of about 40 and 38.5 percent; a missing
            // price gives null.
            _ticks.Add(new TennisTick(now, Percent(runner.Book.BestBack), Percent(runner.Book.BestLay)));
            if (_ticks.Count > capacity)
                _ticks.RemoveAt(0);
        }

        public TennisChartData? Chart()
        {
            if (runner is null || _ticks.Count == 0)
                return null;

            var from = _ticks[0].Time;
            // With a single tick the time range would be empty, so its end is pushed at least one
            // millisecond past the start.
            return new TennisChartData([.. _ticks], [], [], null, from, Math.Max(_ticks[^1].Time, from + 1), runner.Title, null, null, []);
        }

        // The chart draws probabilities in percent: odds 2.5 are 40.
        private static double? Percent(decimal? odds) => odds is > 0 ? 100.0 / (double)odds.Value : null;
    }
}
