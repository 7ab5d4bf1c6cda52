/*
 * Keeps two newest-first logs for the tennis trading window: a journal of actions and a table of
 * orders with their fills. Sync folds in the panel's current order views and trades, comparing
 * each order with the status and price last seen to log creations, price changes and status
 * changes, and logging each trade id once. SyncEngine merges engine journal entries for one task;
 * order entries create or update bot rows reachable by order id, executor id and bet id, so the
 * panel's later view of the same bet lands on that row. Every journal row is stamped with the
 * selected runner's book, matched stakes and market state, while Recount refreshes matched amounts
 * and the position summary.
 */
using System.Collections.ObjectModel;
using System.Globalization;
using System.Text;
using GalmeLia.App.Automation;
using GalmeLia.App.Views.OwnOrderViews;
using GalmeLia.App.Views.TradeViews;
using GalmeLia.Engine.Actions;
using GalmeLia.Engine.Executors;
using GalmeLia.Engine.Orders;
using GalmeLia.Stock.Markets;
using GalmeLia.Stock.Orders;
using GalmeLia.Themes.Charts;

namespace GalmeLia.App.Windows.TennisWindows.Models;

/// <summary>
/// The live logs of the open tennis trading window: the <see cref="Actions"/> journal and the
/// <see cref="Orders"/> table, both newest first.
/// </summary>
public sealed partial class TennisTradeLog : CommunityToolkit.Mvvm.ComponentModel.ObservableObject
{
    //**************************************************************************
    // Fields
    //**************************************************************************
    #region Fields

    private const int Capacity = 2000;

    // Journal sections: a section together with a status names an EngineActionType.
    private const string OrderSection = "Order";
    private const string ExecutorSection = "Executor";
    private const string WorkerSection = "Worker";
    private const string MarketSection = "Market";
    /// <summary>
    /// Values of TennisChartScore.Serve that mark which player is serving.
    /// </summary>
    private const string HomeServes = "h";
    private const string AwayServes = "a";

    private readonly StockMarket _market;
    /// <summary>
    /// Highest engine journal sequence already consumed; SyncEngine skips entries at or below it,
    /// so each entry is handled once.
    /// </summary>
    private long _lastSequence;

    /// Order rows by order id.
    private readonly Dictionary<string, TennisOrderRow> _rows = new(StringComparer.Ordinal);
    /// Engine order rows by the bet id the exchange gave them, so the panel's view of the same
    /// bet updates that row.
    private readonly Dictionary<string, TennisOrderRow> _byBet = new(StringComparer.Ordinal);
    /// Executor ids, so journal entries find their order.
    private readonly Dictionary<long, TennisOrderRow> _byExecutor = new();
    /// <summary>
    /// Trade ids already logged; a repeated id makes HashSet.Add return false and the trade is
    /// skipped.
    /// </summary>
    private readonly HashSet<string> _trades = new(StringComparer.Ordinal);
    /// <summary>
    /// Last status and price logged per panel order id, or per bet id for engine bets, so Sync logs
    /// only what changed between calls.
    /// </summary>
    private readonly Dictionary<string, (StockOrderStatus Status, decimal Price)> _seen = new(StringComparer.Ordinal);
    /// <summary>
    /// The order row touched most recently; journal rows with no order of their own (score, price,
    /// worker, market) show this one.
    /// </summary>
    private TennisOrderRow _lastOrder;

    #endregion

    //**************************************************************************
    // Properties
    //**************************************************************************
    #region Properties

    public ObservableCollection<TennisOrderRow> Orders { get; } = new();
    public ObservableCollection<TennisActionRow> Actions { get; } = new();

    /// <summary>
    /// The toolkit generates a PositionText property from this field that raises change
    /// notifications; Recount sets it.
    /// </summary>
    [CommunityToolkit.Mvvm.ComponentModel.ObservableProperty]
    private string _positionText = string.Empty;

    /// <summary>
    /// Set by Sync; until then Row and Selected have no runner, so book prices stay null and
    /// matched stakes are 0.
    /// </summary>
    private string _runnerId;

    #endregion

    //**************************************************************************
    // Constructor
    //**************************************************************************
    #region Constructor

    public TennisTradeLog(StockMarket market)
    {
        _market = market;
    }

    #endregion

    //**************************************************************************
    // Methods
    //**************************************************************************
    #region Methods

    /// <summary>Log the changes the panel just observed: new orders, fills and activity states.</summary>
    public void Sync(string runnerId, IReadOnlyCollection<OwnOrderViewModel> orders, System.Collections.Generic.IEnumerable<TradeViewModel> trades, string score)
    {
        _runnerId = runnerId;
        var now = DateTimeOffset.UtcNow;

        foreach (var view in orders)
        {
            // Mirror views are neither tracked in the table nor logged.
            if (view.IsMirror) continue;

            // Looking up by bet id too means a panel order that is an engine bet reuses the bot
            // row instead of adding a second one.
            if (!_rows.TryGetValue(view.OrderId, out var row) && !_byBet.TryGetValue(view.OrderId, out row))
            {
                row = new TennisOrderRow { OrderId = view.OrderId, RunnerId = view.RunnerId, Runner = view.OutcomeTitle, Time = now, IsBack = view.IsBack };
                _rows[view.OrderId] = row;
                Orders.Insert(0, row);
            }

            row.Price = view.Price;
            row.Size = view.Size;
            // A bot row keeps the engine's status; the card's state line is for the panel's own orders.
            if (row.BetId is null) row.Status = view.StateText;

            // On first sight an order logs two rows: its creation, then the state it is already
            // in.
            if (!_seen.TryGetValue(view.OrderId, out var before))
            {
                _lastOrder = row;
                Add(Row(EngineActionType.OrderCreated, now.ToUnixTimeMilliseconds(), score, row, view.OutcomeTitle));
                Add(Row(Kind(view.Status), now.ToUnixTimeMilliseconds(), score, row, view.StateText));
            }
            else
            {
                // The note reads like "1.85 → 1.90", both prices at two decimals.
                if (before.Price != view.Price)
                {
                    _lastOrder = row;
                    Add(Row(EngineActionType.OrderChanged, now.ToUnixTimeMilliseconds(), score, row,
                        before.Price.ToString("0.00", CultureInfo.InvariantCulture) + " → " + view.Price.ToString("0.00", CultureInfo.InvariantCulture)));
                }

                if (before.Status != view.Status)
                {
                    _lastOrder = row;
                    Add(Row(Kind(view.Status), now.ToUnixTimeMilliseconds(), score, row, view.StateText));
                }
            }

            // Recorded after the comparisons, so the next Sync compares against what this call
            // logged.
            _seen[view.OrderId] = (view.Status, view.Price);
        }

        foreach (var trade in trades)
        {
            if (!_trades.Add(trade.TradeId)) continue;

            // Trades without a match time are stamped with this call's time.
            var time = trade.MatchedAt ?? now;
            TennisOrderRow parent = null;
            // When the trade's order is unknown, parent stays null and the journal row has empty
            // order columns.
            if (trade.OrderId is { } tradeOrder && (_rows.TryGetValue(tradeOrder, out parent) || _byBet.TryGetValue(tradeOrder, out parent)))
            {
                parent.Trades.Insert(0, new TennisTradeRow
                {
                    TradeId = trade.TradeId, Time = time, IsBack = trade.IsBack, Price = trade.Price, Stake = trade.Size, Fee = trade.Fee,
                });
                parent.NotifyTrades();
                _lastOrder = parent;
            }

            // Recounting before adding the row lets it show the order's matched amount and average
            // including this fill.
            Recount();
            Add(Row(EngineActionType.OrderPartiallyMatched, time.ToUnixTimeMilliseconds(), score, parent,
                $"{trade.OutcomeTitle} {(trade.IsBack ? "back" : "lay")} {trade.Price.ToString("0.00", CultureInfo.InvariantCulture)} × {trade.Size.ToString("0.##", CultureInfo.InvariantCulture)}"));
        }

        // Covers calls where orders changed but no new trade arrived.
        Recount();
    }

    /// <summary>Merge the engine journal's entries for the task that arrived since the last call,
    /// in the order the engine made them.</summary>
    public void SyncEngine(IReadOnlyList<EngineJournalEntry> entries, long taskId, string score)
    {
        foreach (var entry in entries)
        {
            if (entry.Sequence > _lastSequence)
            {
                _lastSequence = entry.Sequence;
                // The sequence is advanced before the task check, so entries of other tasks are
                // passed over for good.
                if (entry.TaskId != taskId) continue;

                // Entry times are read as UTC whatever their Kind says, then turned into Unix
                // milliseconds.
                var time = new DateTimeOffset(DateTime.SpecifyKind(entry.Time, DateTimeKind.Utc)).ToUnixTimeMilliseconds();
                if (entry.Kind == EngineJournalKind.Order || entry.Kind == EngineJournalKind.Reconciled)
                {
                    AddEngineOrder(entry, time, score);
                }
                else if (entry.Kind == EngineJournalKind.Executor)
                {
                    // An unknown executor leaves order null, giving a journal row with no order
                    // columns.
                    _byExecutor.TryGetValue(entry.ExecutorId, out var order);
                    Add(Row(EngineKind(ExecutorSection, entry.Status), time, score, order, Note(entry)));
                }
                else if (entry.Kind == EngineJournalKind.Worker)
                {
                    Add(Row(EngineKind(WorkerSection, entry.Status), time, score, _lastOrder, Note(entry)));
                }
                else if (entry.Kind == EngineJournalKind.Market)
                {
                    // Market entries put the upper-cased status in the Market column in place of
                    // the market's own state label.
                    Add(Row(EngineKind(MarketSection, entry.Status), time, score, _lastOrder, Note(entry), entry.Status.ToUpperInvariant()));
                }
            }
        }
    }

    /// <summary>An engine order's journal entry: its row in the orders table, created on first
    /// sight and kept up to date, and its row in the journal.</summary>
    private void AddEngineOrder(EngineJournalEntry entry, long time, string score)
    {
        // Entries whose status does not parse as an EngineOrderStatus add neither a row nor a
        // journal entry.
        if (!Enum.TryParse<EngineOrderStatus>(entry.Status, out var status))
        {
            return;
        }

        // Order id 42 gives "bot:42". Executor 7 with no order id yet gives "bot:x7". The executor
        // leads an order's later entries to the row its first entry made.
        var orderId = entry.OrderId > 0 ? $"bot:{entry.OrderId}" : $"bot:x{entry.ExecutorId}";
        // A row found through its executor keeps the id it was first made with, so "bot:x7" stays
        // even after order 42 is known.
        if (!_rows.TryGetValue(orderId, out var row) && !_byExecutor.TryGetValue(entry.ExecutorId, out row))
        {
            // Falls back to the runner id as the title when the market has no such runner.
            row = new TennisOrderRow { OrderId = orderId, RunnerId = entry.RunnerId, Runner = _market.Runner(entry.RunnerId)?.Title ?? entry.RunnerId, Time = DateTimeOffset.FromUnixTimeMilliseconds(time), IsBack = entry.Side == StockSide.Buy };
            _rows[orderId] = row;
            Orders.Insert(0, row);
        }

        if (entry.BetId is { Length: > 0 } betId)
        {
            row.BetId = betId;
        }

        // Re-pointed on every entry so later executor journal entries find this row.
        _byExecutor[entry.ExecutorId] = row;
        row.Price = entry.Price;
        row.Size = entry.Size;
        // With an error the status reads like "Failed · reason"; otherwise just the status name.
        row.Status = entry.Error is { Length: > 0 } ? $"{status} · {entry.Error}" : status.ToString();

        // Only the first entry carrying a bet registers it; seeding _seen with the mapped status
        // and price stops Sync from logging the panel's view of that bet as a new order.
        if (entry.BetId is { Length: > 0 } bet && !_byBet.ContainsKey(bet))
        {
            _byBet[bet] = row;
            _seen[bet] = (StockStatus(status), entry.Price);
        }

        _lastOrder = row;
        Add(Row(EngineKind(OrderSection, entry.Status), time, score, row, Note(entry)));
    }

    /// <summary>
    /// Newest first: rows go in at the top and the oldest are trimmed from the end past 2000.
    /// </summary>
    private void Add(TennisActionRow row)
    {
        Actions.Insert(0, row);
        while (Actions.Count > Capacity) Actions.RemoveAt(Actions.Count - 1);
    }

    /// <summary>
    /// A manual-role entry with status "Live" and no reason or error gives "bot Live"; other roles
    /// add the role name after "bot".
    /// </summary>
    private static string Note(EngineJournalEntry entry)
    {
        var note = new StringBuilder("bot");
        if (entry.Role != EngineExecutorRole.Manual)
        {
            note.Append(' ').Append(entry.Role);
        }

        note.Append(' ').Append(entry.Status);
        if (entry.Reason is { Length: > 0 } reason) note.Append(" · ").Append(reason);
        if (entry.Error is { Length: > 0 } error) note.Append(" · ").Append(error);
        return note.ToString();
    }

    /// <summary>A journal section and status as the action type of that name.</summary>
    private static EngineActionType EngineKind(string section, string status)
    {
        // Order "Completed" is special-cased as OrderMatched; any other pair is parsed as the enum
        // name of section plus status, and a name that does not parse gives Unknown.
        return section == OrderSection && status == "Completed"
            ? EngineActionType.OrderMatched
            : Enum.TryParse<EngineActionType>(section + status, out var kind) ? kind : EngineActionType.Unknown;
    }

    /// <summary>An engine order status as the state the exchange's order views use.</summary>
    private static StockOrderStatus StockStatus(EngineOrderStatus status)
    {
        // Expired maps to Cancelling, and any status not listed maps to Posting.
        return status switch
        {
            EngineOrderStatus.Submitted or EngineOrderStatus.Live or EngineOrderStatus.PartiallyMatched => StockOrderStatus.Matching,
            EngineOrderStatus.Matched => StockOrderStatus.Matched,
            EngineOrderStatus.Cancelling or EngineOrderStatus.Expired => StockOrderStatus.Cancelling,
            EngineOrderStatus.Cancelled => StockOrderStatus.Cancelled,
            EngineOrderStatus.Failed => StockOrderStatus.Failed,
            _ => StockOrderStatus.Posting,
        };
    }

    /// <summary>An order's current state of its lifecycle, as the kind of action that reached it.</summary>
    private static EngineActionType Kind(StockOrderStatus status)
    {
        // Any status not listed is logged as OrderExpired.
        return status switch
        {
            StockOrderStatus.Posting => EngineActionType.OrderPending,
            StockOrderStatus.Matching => EngineActionType.OrderSubmitted,
            StockOrderStatus.Matched => EngineActionType.OrderMatched,
            StockOrderStatus.Cancelling => EngineActionType.OrderCancelling,
            StockOrderStatus.Cancelled => EngineActionType.OrderCancelled,
            StockOrderStatus.Failed => EngineActionType.OrderFailed,
            _ => EngineActionType.OrderExpired,
        };
    }

    /// <param name="before">null for the session's opening score.</param>
    public void AddScore(TennisChartScore? before, TennisChartScore after, string score)
    {
        // Empty when the serve marker is neither home nor away.
        var serve = after.Serve == HomeServes ? "home serves" : after.Serve == AwayServes ? "away serves" : string.Empty;
        // Stamped with the score reading's own time, not the current time.
        Add(Row(ScoreKind(before, after), after.Time, score, _lastOrder, serve));
    }

    public void AddPrice(long time, string score)
    {
        Add(Row(EngineActionType.MarketChanged, time, score, _lastOrder, string.Empty));
    }

    /// <summary><c>2-1 40-30</c>: sets won, games in the current set and the points.</summary>
    public static string ScoreText(TennisChartScore? score)
    {
        // Sets 2-1, games 3-2 and points "40" and "30" give "2-1 3-2 40-30"; missing sets or games
        // count as 0, and the points part is left out when both are empty.
        return score is not { } s
            ? string.Empty
            : $"{s.HomeSets ?? 0}-{s.AwaySets ?? 0} {s.HomeGames ?? 0}-{s.AwayGames ?? 0}"
              + (s.HomePoints.Length > 0 || s.AwayPoints.Length > 0 ? " " + s.HomePoints + "-" + s.AwayPoints : string.Empty);
    }

    /// <summary>
    /// A journal row stamped with the selected runner's best prices and the stake matched on
    /// each side of it.
    /// </summary>
    private TennisActionRow Row(EngineActionType kind, long time, string score, TennisOrderRow order, string note, string market = null)
    {
        // The book is null when no runner is selected or the market has no such runner, leaving
        // Back and Lay null.
        var book = _runnerId is { } id ? _market.Runner(id)?.Book : null;
        var back = book?.BestBack;
        var lay = book?.BestLay;
        var selected = Selected();

        // Spread and CloseNow are always left null here; order columns are empty or null when
        // there is no order.
        return new TennisActionRow
        {
            Time = time,
            Kind = kind,
            Score = score,
            Market = market ?? MarketText(),
            Back = back,
            Lay = lay,
            Spread = null,
            PositionBack = Matched(selected, StockSide.Buy),
            PositionLay = Matched(selected, StockSide.Sell),
            CloseNow = null,
            Order = order?.OrderId ?? string.Empty,
            IsBack = order?.IsBack,
            Price = order?.Price,
            Size = order?.Size,
            Bet = order?.Status ?? string.Empty,
            Matched = order?.Matched,
            Average = order?.AveragePrice,
            Note = note,
        };
    }

    /// <summary>The market's state as a short label.</summary>
    private string MarketText()
    {
        // Closed is checked before Suspended; an open market is LIVE when in play, otherwise OPEN.
        if (_market.State == StockMarketState.Closed) return "CLSD";
        if (_market.State == StockMarketState.Suspended) return "SUSP";
        return _market.InPlay ? "LIVE" : "OPEN";
    }

    /// <summary>The runner the book, position and settlements are read against.</summary>
    private StockRunner? Selected() => _runnerId is { } id ? _market.Runner(id) : null;

    /// <summary>The stake matched on one side of the runner.</summary>
    private static decimal Matched(StockRunner runner, StockSide side)
    {
        if (runner is null)
        {
            return 0;
        }

        // Adds up the sizes of every trade on that side across all the runner's orders; Buy is the
        // back side, Sell the lay side.
        return runner.Orders
            .SelectMany(order => order.Trades)
            .Where(trade => trade.Side == side)
            .Sum(trade => trade.Size);
    }

    /// <summary>
    /// Refreshes each row's matched amount and average from the exchange's order, then rebuilds
    /// PositionText from fees and each runner's result if it wins.
    /// </summary>
    private void Recount()
    {
        var builder = new StringBuilder();

        foreach (var row in _rows.Values)
        {
            var runner = _market.Runner(row.RunnerId);
            if (runner is not null)
            {
                // Rows that carry a bet id are looked up by it, so engine rows read the exchange's
                // order rather than their "bot:" id.
                var order = runner.Order(row.BetId ?? row.OrderId);
                // An order that is not found leaves Matched at 0 and the average null.
                row.Matched = order?.Matched ?? 0;
                row.AveragePrice = order?.AveragePrice;
                row.Profit = null;
            }
        }

        // Fees over every order of every runner, a missing fee counting as 0.
        var fees = _market.Runners.SelectMany(runner => runner.Orders).Sum(order => order.Fee ?? 0);

        builder.Append($"Fees {fees.ToString("$0.00", CultureInfo.InvariantCulture)}");

        foreach (var runner in _market.Runners)
        {
            // The format gives "+$12.50" for 12.5, "-$3.00" for -3 and "$0.00" for zero.
            builder.Append($" · if {runner.Title}: {runner.IfWin.ToString("+$0.00;-$0.00;$0.00", CultureInfo.InvariantCulture)}");
        }

        PositionText = builder.ToString();
    }

    /// <summary>The score event between two readings: a set, a game held or broken, or a point.</summary>
    private static EngineActionType ScoreKind(TennisChartScore? before, TennisChartScore after)
    {
        // Checked from largest to smallest: sets, then games, then points; no earlier reading
        // gives ScoreChanged.
        if (before is not { } was) return EngineActionType.ScoreChanged;
        if (was.HomeSets != after.HomeSets || was.AwaySets != after.AwaySets) return EngineActionType.SetCompleted;
        if (was.HomeGames != after.HomeGames || was.AwayGames != after.AwayGames)
        {
            var home = (after.HomeGames ?? 0) > (was.HomeGames ?? 0);
            // Home games going from 3 to 4 while the earlier reading had away serving gives
            // ServiceWon, as does an away gain while home served; any other game change gives
            // GameWon.
            return home && was.Serve == AwayServes || !home && was.Serve == HomeServes
                ? EngineActionType.ServiceWon
                : EngineActionType.GameWon;
        }
        // A reading where nothing visible changed still logs ScoreChanged.
        return was.HomePoints != after.HomePoints || was.AwayPoints != after.AwayPoints
            ? EngineActionType.PointWon
            : EngineActionType.ScoreChanged;
    }

    #endregion
}
