/*
 * Trades one tennis runner a point at a time. Score updates bump a version under a lock, and price
 * updates refresh the book. ProcessAsync reads the latest score and version, then does one of
 * three things. With no open cycle and an unseen version, it tries an entry. With an open cycle,
 * it places the lay once the back is done, ends the point when the version moves, or books and
 * finishes once the lay leaves Pending. Only one cycle exists at a time, so no new entry is tried
 * until Finish clears it.
 */
using Microsoft.Extensions.Logging;
using GalmeLia.Engine.Prices;
using GalmeLia.Engine.Scores;
using GalmeLia.Engine.Orders;
using GalmeLia.Engine;
using GalmeLia.Engine.Executors;
using GalmeLia.Engine.Workers;
using GalmeLia.Stock.Games;
using GalmeLia.Stock.Orders;
using GalmeLia.Stock.Stream;
using GalmeLia.Tennis;
using System.Text.Json.Serialization.Metadata;

namespace Polymarket.Engine.TennisPoint;

/// <summary>
/// One point at a time. When a new score arrives the runner may be backed,
/// with the model's price after it wins the point as the lay target. Once
/// the back is matched the lay is placed; when the score moves on the
/// point is over, a standing back is cancelled and the point is tallied.
///
/// Every order is keep-in-play.
/// </summary>
public sealed class TennisPointWorker(
    TennisPointTask task,
    EngineRunnerScope scope,
    EngineWorkerContext context,
    TennisPointWorkerSetting setting)
    : EngineWorker<TennisPointTask, EngineRunnerScope, TennisPointWorkerSetting>(task, scope, context, setting)
{
    /// <summary>
    /// Guards _score and _version, which the score handler writes and ProcessAsync reads.
    /// </summary>
    private readonly System.Threading.Lock _scoreLock = new();
    private EngineScore? _score;
    private long _version;
    /// <summary>
    /// The last version an entry was decided on; matching _version means there is nothing new to
    /// enter on.
    /// </summary>
    private long _decided;
    private TennisPointCycle? _cycle;

    protected override JsonTypeInfo<TennisPointWorkerSetting> SettingInfo { get { return PolymarketEngineJsonContext.Default.TennisPointWorkerSetting; } }
    protected override JsonTypeInfo<EngineRunnerScope> ScopeInfo { get { return PolymarketEngineJsonContext.Default.EngineRunnerScope; } }

    public override async Task InitAsync()
    {
        try
        {
            // If reading the ladder fails, only a warning is logged; TryEnterAsync then returns
            // early while PriceUpdate has no ladder.
            EnginePrice price = PriceUpdate;
            price.SetLadder(await TaskBase.Stock.GetLadderAsync(Scope.MarketId).ConfigureAwait(false));
        }
        catch (Exception ex)
        {
            Logger.LogWarning(ex, "{Tag} could not read the ladder of {MarketId}", Tag(), Scope.MarketId);
        }

        EngineScore? latest = Context.Runtime.Scores?.Latest(Scope.MarketId);
        if (latest != null)
        {
            lock (_scoreLock)
            {
                // Starting with both version and decided at 1 marks the startup snapshot as
                // already decided, so the first entry waits for a fresh score (version 2). With no
                // snapshot, both stay 0 and the first update, at version 1, can enter.
                _score = latest;
                _version = 1;
                _decided = 1;
            }
        }

        IsInitialized = true;
    }

    public override async Task ProcessAsync(CancellationToken ct)
    {
        if (ProcessingDenied())
        {
            return;
        }

        EngineScore? score;
        long version;
        lock (_scoreLock)
        {
            score = _score;
            version = _version;
        }

        if (score == null)
        {
            return;
        }

        TennisPointCycle? cycle = _cycle;
        if (cycle != null)
        {
            // Any version change ends the point, including a repeated identical score, since every
            // update increments the version.
            if (!cycle.PointEnded && version != cycle.Version)
            {
                await EndPointAsync(cycle, score, version, ct).ConfigureAwait(false);
            }

            if (_cycle == null)
            {
                return;
            }

            // The lay is placed only once; after that each pass just waits for it to stop being
            // Pending.
            if (cycle.Target == null)
            {
                await PlaceTargetAsync(cycle, ct).ConfigureAwait(false);
            }
            else if (cycle.Target.Status != EngineExecutorStatus.Pending)
            {
                Book(cycle, cycle.Target);
                Finish(cycle);
            }

            return;
        }

        // While a cycle was open, EndPointAsync set _decided to the version that ended it. For
        // example, a cycle entered on 3 and ended on 4 finishes, and entry then waits for version
        // 5.
        if (_decided == version)
        {
            return;
        }

        _decided = version;
        await TryEnterAsync(score, version, ct).ConfigureAwait(false);
    }

    protected override Task<bool> ProcessPriceUpdatedAsync(StockPriceUpdate update, CancellationToken ct)
    {
        return Task.FromResult(ApplyBook(update, Scope.RunnerId));
    }

    protected override Task<bool> ProcessScoreUpdatedAsync(EngineScore score, CancellationToken ct)
    {
        lock (_scoreLock)
        {
            _score = score;
            // Incremented on every delivery, without comparing with the previous score.
            _version++;
        }

        Logger.LogInformation("{Tag} {Sets} {Games} {Points} serve {Server}", Tag(),
            $"{score.HomeSets}-{score.AwaySets}",
            $"{score.HomeGames}-{score.AwayGames}",
            $"{score.HomePoints}-{score.AwayPoints}",
            score.Server);

        return Task.FromResult(true);
    }

    /// <summary>
    /// Backs the runner when its price is in range, the spread is tight and
    /// the model's price for it after winning the point lies enough rungs
    /// below the entry; that price, stepped by the offset, is the lay target.
    /// </summary>
    private async Task TryEnterAsync(EngineScore score, long version, CancellationToken ct)
    {
        TennisPointTaskSetting settings = TaskBase.Settings;
        // A score with no home runner or no server cannot be mapped to the model, so it is
        // skipped.
        if (score.HomeRunnerId.Length == 0 || score.Server == StockGameTeam.None)
        {
            return;
        }

        bool home = string.Equals(score.HomeRunnerId, Scope.RunnerId, StringComparison.Ordinal);
        // The team the backed runner plays as; the code calls it the favourite whatever its price.
        StockGameTeam favourite = home ? StockGameTeam.Home : StockGameTeam.Away;
        if (settings.ServeOnly && score.Server != favourite)
        {
            Logger.LogInformation("{Tag} skip: {Server} serves, favourite is {Favourite}",
                Tag(), score.Server, favourite);
            return;
        }

        decimal back = PriceUpdate.BackPrice;
        decimal lay = PriceUpdate.LayPrice;
        if (back <= 1.0m || lay <= 1.0m || PriceUpdate.Ladder is not { } ladder)
        {
            return;
        }

        // A maker joins at the best back price; a taker crosses at the best lay price.
        decimal entry = settings.AsMaker ? back : lay;
        if (entry < settings.MinOdds || entry > settings.MaxOdds)
        {
            Logger.LogInformation("{Tag} skip: odds {Entry} out of range", Tag(), entry);
            return;
        }

        int? spread = PriceUpdate.SpreadTicks();
        if (spread == null || spread > settings.MaxSpreadTicks)
        {
            Logger.LogInformation("{Tag} skip: spread {Spread}", Tag(), spread);
            return;
        }

        TennisState state = new TennisState(
            score.HomeSets, score.AwaySets,
            score.HomeGames, score.AwayGames,
            score.HomePoints, score.AwayPoints,
            score.Server == StockGameTeam.Home);

        // The anchor is the mean implied probability of the two prices. For example, back 1.50 and
        // lay 1.52 give (0.6667 + 0.6579) / 2 = 0.6623. It is turned into home's probability on
        // the next line.
        double anchor = ((1.0 / (double)back) + (1.0 / (double)lay)) / 2.0;
        double probability = home ? anchor : 1.0 - anchor;
        TennisFormat format = settings.BestOfFive ? TennisFormat.BestOfFive : TennisFormat.BestOfThree;
        TennisMove move = TennisModel.CalibrateAt(state, probability, settings.ServeBase, format).Next(state);

        // This is the backed runner's probability after it wins the point. For the away runner,
        // one minus IfAwayPoint is used, mirroring how the anchor became a home probability.
        double hazard = home ? move.IfHomePoint : 1.0 - move.IfAwayPoint;
        // The value must lie strictly between 0 and 1 so that 1/hazard is a finite price above 1.
        if (hazard is <= 0.0 or >= 1.0)
        {
            return;
        }

        // For example, a hazard of 0.70 gives 1.4286, snapped to a lay rung and then stepped by
        // TargetOffsetTicks; a null step skips the entry.
        decimal target = ladder.Snap((decimal)(1.0 / hazard), StockSide.Lay);
        decimal? closing = PriceUpdate.Step(target, settings.TargetOffsetTicks);
        if (closing is not { } targetPrice)
        {
            return;
        }

        int enterRung = ladder.IndexOf(entry);
        int targetRung = ladder.IndexOf(targetPrice);
        int edge = enterRung - targetRung;
        // A negative index means the price is not on the ladder. The edge is logged even then,
        // though it means nothing in that case.
        if (enterRung < 0 || targetRung < 0 || edge < settings.MinEdgeTicks)
        {
            Logger.LogInformation("{Tag} skip: entry {Entry} target {Target} edge {Edge}",
                Tag(), entry, targetPrice, edge);
            return;
        }

        EngineExecutor executor = await Context.Executors.RegisterAsync(EngineExecutorRole.Entry, new LimitExecutor(this, new EngineExecutorSetting())
        {
            MarketId = Scope.MarketId,
            RunnerId = Scope.RunnerId,
            Side = StockSide.Back,
            Price = entry,
            Size = settings.Size,
            OrderRef = EngineOrderRef.For(Id, TaskBase.Id),
            KeepInPlay = true,
            CancelUnmatched = !settings.AsMaker,
        }, ct).ConfigureAwait(false);

        _cycle = new TennisPointCycle
        {
            Version = version,
            Score = score,
            Entry = executor,
            TargetPrice = targetPrice,
        };
        // Counts points entered, whether or not the back later matches.
        Setting.Cycles++;

        Logger.LogInformation("{Tag} enter back {Entry} x {Size}, target lay {Target}, {Edge} ticks",
            Tag(), entry, settings.Size, targetPrice, edge);
        SetPhase(EngineWorkerPhase.OpenPosition, Tag());

        // The executor is given the current book before being woken, so it acts on the prices that
        // passed the checks.
        executor.OnMarket(PriceUpdate);
        executor.Wake();
    }

    /// <summary>
    /// Places the lay at the target price for however much the back
    /// actually matched.
    /// </summary>
    private async Task PlaceTargetAsync(TennisPointCycle cycle, CancellationToken ct)
    {
        if (cycle.Target != null)
        {
            return;
        }

        EngineExecutor entry = cycle.Entry;
        decimal matched = entry.Fill.SizeMatched ?? 0m;
        // While the point is live, the code waits for a full match or for the back to leave
        // Pending.
        if (!cycle.PointEnded && entry.Status == EngineExecutorStatus.Pending && matched < entry.Size)
        {
            return;
        }

        // After the point ends, the back has been cancelled, and the code waits until its status
        // settles before reading the final match.
        if (cycle.PointEnded && entry.Status == EngineExecutorStatus.Pending)
        {
            return;
        }

        // Below the minimum bet, no lay is placed and the cycle finishes with zero value.
        if (matched < Context.Currency.MinBetSize)
        {
            Logger.LogInformation("{Tag} entry ended {Status} with {Matched} matched",
                Tag(), entry.Status, matched);
            Finish(cycle);
            return;
        }

        EngineExecutor target = await Context.Executors.RegisterAsync(EngineExecutorRole.Exit, new LimitExecutor(this, new EngineExecutorSetting())
        {
            MarketId = Scope.MarketId,
            RunnerId = Scope.RunnerId,
            Side = StockSide.Lay,
            Price = cycle.TargetPrice,
            Size = matched,
            OrderRef = EngineOrderRef.For(Id, TaskBase.Id),
            KeepInPlay = true,
        }, ct).ConfigureAwait(false);

        cycle.Target = target;
        Logger.LogInformation("{Tag} target lay {Target} x {Size}", Tag(), cycle.TargetPrice, matched);
        SetPhase(EngineWorkerPhase.ClosePosition, Tag());

        target.OnMarket(PriceUpdate);
        target.Wake();
    }

    /// <summary>
    /// The score has moved on: the point is over. A back still pending is
    /// cancelled and the point is tallied as won or lost for the runner.
    /// </summary>
    private async Task EndPointAsync(TennisPointCycle cycle, EngineScore score, long version, CancellationToken ct)
    {
        // The score that ended the point is marked decided so it cannot trigger an entry after
        // Finish.
        _decided = version;
        cycle.PointEnded = true;
        await CancelAsync(cycle.Entry, ct).ConfigureAwait(false);

        bool home = string.Equals(cycle.Score.HomeRunnerId, Scope.RunnerId, StringComparison.Ordinal);
        StockGameTeam favourite = home ? StockGameTeam.Home : StockGameTeam.Away;
        // Compared against the score the point was entered on. A None result counts as neither won
        // nor lost.
        StockGameTeam won = Took(cycle.Score, score);
        if (won == favourite)
        {
            Setting.Won++;
        }
        else if (won != StockGameTeam.None)
        {
            Setting.Lost++;
        }

        Logger.LogInformation("{Tag} point to {Took}, favourite {Favourite}, open {Open}, target {Target}",
            Tag(), won, favourite, Open(cycle), cycle.Target?.Status);
    }

    /// <summary>
    /// Adds what an order closed to the cycle's tally, at the price it
    /// matched for rather than whatever the ladder says now.
    /// </summary>
    private static void Book(TennisPointCycle cycle, EngineExecutor exit)
    {
        // Nothing is booked unless both the lay and the back report a positive matched size and
        // average price.
        if (exit.Fill.SizeMatched is not > 0m ||
            exit.Fill.AvgPriceMatched is not > 0m ||
            cycle.Entry.Fill.AvgPriceMatched is not { } backed)
        {
            return;
        }

        cycle.ClosedSize += exit.Fill.SizeMatched ?? 0m;
        // For example, backed at 1.50 and laid 3 at 1.40 gives 3 × (1.50 / 1.40 − 1) ≈ 0.214.
        cycle.ClosedValue += (exit.Fill.SizeMatched ?? 0m) * ((backed / exit.Fill.AvgPriceMatched.Value) - 1m);
    }

    /// <summary>Matched back stake not yet closed.</summary>
    private static decimal Open(TennisPointCycle cycle)
    {
        return (cycle.Entry.Fill.SizeMatched ?? 0m) - cycle.ClosedSize;
    }

    private void Finish(TennisPointCycle cycle)
    {
        // The cycle's value is added to the worker's total before the cycle is cleared, so each
        // point is counted once.
        Pnl += cycle.ClosedValue;
        Logger.LogInformation("{Tag} cycle done, {Value} this point, {Pnl} in all, won {Won} lost {Lost}",
            Tag(), cycle.ClosedValue, Pnl, Setting.Won, Setting.Lost);

        // Clearing the cycle lets the next ProcessAsync consider a new entry.
        _cycle = null;
        SetPhase(EngineWorkerPhase.Idle, Tag());
        SaveState();
    }

    private async Task CancelAsync(EngineExecutor executor, CancellationToken ct)
    {
        // Only a pending order is closed; any other status is left as it is.
        if (executor.Status != EngineExecutorStatus.Pending)
        {
            return;
        }

        await executor.CloseAsync(ct).ConfigureAwait(false);
        // The order is recorded as Closed with reason Expired after its close call completes.
        executor.SetStatus(EngineExecutorStatus.Closed, EngineExecutorReason.Expired, Tag(), "");
    }

    private static StockGameTeam Took(EngineScore before, EngineScore after)
    {
        // Sets are checked first, then games, so a points reset caused by a game or set ending is
        // not read as a lost point. For example, 40-15 to 0-0 with games 2-1 to 3-1 returns Home.
        if (after.HomeSets != before.HomeSets || after.AwaySets != before.AwaySets)
        {
            return after.HomeSets > before.HomeSets ? StockGameTeam.Home : StockGameTeam.Away;
        }
        if (after.HomeGames != before.HomeGames || after.AwayGames != before.AwayGames)
        {
            return after.HomeGames > before.HomeGames ? StockGameTeam.Home : StockGameTeam.Away;
        }
        // Home is returned when home points rose or away points fell, such as 30-15 to 40-15.
        if (after.HomePoints > before.HomePoints || after.AwayPoints < before.AwayPoints)
        {
            return StockGameTeam.Home;
        }

        return after.AwayPoints > before.AwayPoints || after.HomePoints < before.HomePoints
            ? StockGameTeam.Away : StockGameTeam.None;
    }
}
