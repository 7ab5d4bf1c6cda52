using Microsoft.Extensions.Logging;
using GalmeLia.Engine.Executors;
using GalmeLia.Engine.Orders;
using GalmeLia.Engine.Prices;
using GalmeLia.Engine.Tasks;
using GalmeLia.Stock.Prices;
using GalmeLia.Stock.Stream;
using System.Text.Json;
using System.Text.Json.Serialization.Metadata;

namespace GalmeLia.Engine.Workers;

/// <summary>
/// A-step fiber: place ONE order at the requested price, then hold it.
///
/// Side, price, size and <see cref="LimitExecutor.KeepInPlay"/> are read from
/// <c>TaskBase.Settings</c> when the entry executor is registered in <see cref="ProcessAsync"/>.
/// When the executor reports <c>Completed</c>, <c>ProcessAsync</c> maps that to <c>Entered</c>
/// and completes the worker; a cancelled executor cancels it, a failed or closed one fails it.
/// </summary>
public sealed class LimitWorker : EngineWorker<LimitTask, EngineRunnerScope, LimitWorkerSetting>
{
    public LimitWorker(LimitTask task, EngineRunnerScope scope, EngineWorkerContext context, LimitWorkerSetting setting)
        : base(task, scope, context, setting)
    { }

    protected override JsonTypeInfo<LimitWorkerSetting> SettingInfo
        => EngineJsonContext.Default.LimitWorkerSetting;

    protected override JsonTypeInfo<EngineRunnerScope> ScopeInfo
        => EngineJsonContext.Default.EngineRunnerScope;

    public override async Task InitAsync()
    {
        try
        {
            EnginePrice Ep = base.PriceUpdate;
            StockLadder ladder = await TaskBase.Stock.GetLadderAsync(Scope.MarketId).ConfigureAwait(false);
            Ep.SetLadder(ladder);
        }
        catch (Exception ex)
        {
            // Any failure here, cancellation included, is only logged as a warning and not
            // propagated.
            Logger.LogWarning(ex, "{Tag} could not read the price ladder of {MarketId}",
                Tag(nameof(InitAsync)), Scope.MarketId);
        }
        // Set on both paths, so a failed ladder read does not leave the worker uninitialized.
        IsInitialized = true;
    }


    public override async Task ProcessAsync(CancellationToken ct)
    {
        if (ProcessingDenied()) return;

        if (!Executors.TryGetValue(EngineExecutorRole.Entry, out EngineExecutor executor))
        {
            // The single place the entry is registered. Fires once, ever: the phase moves to
            // Entering on the first pass, so a restart lands on the executor path below.
            // "Nothing has been done yet" is expressed by the phase.
            if (Phase != EngineWorkerPhase.Idle) return;

            LimitTaskSetting Cfg = TaskBase.Settings;
            // Awaited before the phase moves, so a throwing registration leaves the phase at Idle.
            executor = await Context.Executors.RegisterAsync(EngineExecutorRole.Entry,
                new LimitExecutor(this, new EngineExecutorSetting())
                {
                    MarketId = Scope.MarketId,
                    RunnerId = Scope.RunnerId,
                    Side = Cfg.Side,
                    Price = Cfg.Price,
                    Size = Cfg.Size,
                    OrderRef = EngineOrderRef.For(Id, TaskBase.Id),
                    KeepInPlay = Cfg.KeepInPlay,
                }, ct).ConfigureAwait(false);

            // The phase moves only once the executor exists; in the other order Entering could be
            // persisted with no executor behind it.
            SetPhase(EngineWorkerPhase.Entering, Tag(nameof(ProcessAsync)));

            // The current price is fed straight into it, so the executor does not have to
            // wait for the next update to see one.
            executor.OnMarket(PriceUpdate);
            // Woken after OnMarket, so its first run already has the fed price.
            executor.Wake();
            return;
        }

        switch (executor.Status)
        {
            case EngineExecutorStatus.Completed:
                // The phase is set before the status, so the saved setting shows Entered by the
                // time the worker completes.
                SetPhase(EngineWorkerPhase.Entered, Tag(nameof(ProcessAsync)));
                SetStatus(EngineWorkerStatus.Completed, EngineWorkerReason.Completed,
                    Tag(nameof(ProcessAsync)), "");
                break;

            case EngineExecutorStatus.Cancelled:
                SetStatus(EngineWorkerStatus.Cancelled, EngineWorkerReason.Canceled,
                    Tag(nameof(ProcessAsync)), "");
                break;

            case EngineExecutorStatus.Failed:
            // Closed counts as a failure, so only an executor that reports Cancelled yields a
            // Cancelled worker.
            case EngineExecutorStatus.Closed:
                SetStatus(EngineWorkerStatus.Failed, EngineWorkerReason.Error,
                    Tag(nameof(ProcessAsync)), "");
                break;
        }
        // Any other status: keep waiting.
    }

    /// <summary>
    /// Synchronous: the ApplyBook result for this worker's runner is wrapped in a completed task.
    /// </summary>
    protected override Task<bool> ProcessPriceUpdatedAsync(StockPriceUpdate update, CancellationToken ct)
        => Task.FromResult(ApplyBook(update, Scope.RunnerId));
}


/// <summary>
/// The LimitWorker's setting: nothing but <see cref="EngineWorkerSetting.Phase"/> (inherited).
/// What the order actually is (side/price/size) is defined on <see cref="GalmeLia.Engine.Tasks.LimitTaskSetting"/>;
/// this class persists only which phase the worker has reached.
/// </summary>
public sealed class LimitWorkerSetting : EngineWorkerSetting
{
    /// <summary>
    /// Parameterless, so JSON deserialization can build it when the setting is restored.
    /// </summary>
    public LimitWorkerSetting()
    { }
}
