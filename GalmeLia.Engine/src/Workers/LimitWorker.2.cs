/*
 * Drives one limit order for one runner: InitAsync loads the market's price ladder, then each
 * ProcessAsync call either registers the Limit executor or maps that executor's status onto the
 * worker. Order fields come from the owning LimitTask's settings and the worker's runner scope,
 * and the order reference combines the worker and task ids. Price updates are applied only for the
 * scope's runner.
 */
using System.Text.Json.Serialization.Metadata;

using Microsoft.Extensions.Logging;

using GalmeLia.Engine.Executors;
using GalmeLia.Engine.Orders;
using GalmeLia.Engine.Tasks;

namespace GalmeLia.Engine.Workers;

public sealed class LimitWorker(LimitTask task,
                                EngineRunnerScope scope,
                                EngineWorkerContext context,
                                LimitWorkerSetting setting) :
    EngineWorker<LimitTask, EngineRunnerScope, LimitWorkerSetting>(task,
                                                                       scope,
                                                                       context,
                                                                       setting)
{

    protected override JsonTypeInfo<LimitWorkerSetting> SettingInfo => EngineJsonContext
        .Default
        .LimitWorkerSetting;

    protected override JsonTypeInfo<EngineRunnerScope> ScopeInfo => EngineJsonContext
        .Default
        .EngineRunnerScope;

    /// <summary>
    /// A ladder read failure is only logged; the worker is still marked initialized, so processing
    /// goes ahead without a fresh ladder.
    /// </summary>
    public override async Task InitAsync()
    {
        try
        {
            var ladder = await TaskBase.Stock
                                       .GetLadderAsync(Scope.MarketId)
                                       .ConfigureAwait(false);
            PriceUpdate.SetLadder(ladder);
        }
        catch (Exception ex)
        {
            Logger.LogWarning(ex,
                              "{Tag} could not read the price ladder of {MarketId}",
                              Tag(nameof(InitAsync)),
                              Scope.MarketId);
        }

        IsInitialized = true;
    }


    public override async Task ProcessAsync(CancellationToken ct)
    {
        if (ProcessingDenied())
            return;

        // With no Limit executor registered, one is created only while the phase is still None; a
        // worker whose phase has already moved on, such as one restored with a saved phase,
        // returns without registering.
        if (!Executors.TryGetValue(EngineExecutorRole.Limit, out var exe))
        {
            if (Phase != EngineWorkerPhase.None) return;
            var setting = TaskBase.Settings;

            exe = await Context.Executors
                               .RegisterAsync(EngineExecutorRole.Limit,
                                              new LimitExecutor(this,
                                                                new EngineExecutorSetting())
                                              {
                                                  MarketId    = Scope.MarketId,
                                                  RunnerId    = Scope.RunnerId,
                                                  Side        = setting.Side,
                                                  Price       = setting.Price,
                                                  Size        = setting.Size,
                                                  OrderRef = EngineOrderRef.For(Id,
                                                                                TaskBase.Id),
                                                  KeepInPlay  = setting.KeepInPlay
                                              },
                                              ct)
                               .ConfigureAwait(false);

            // The phase moves to Entering only after registration, so an exception from
            // RegisterAsync leaves the phase at None.
            SetPhase(EngineWorkerPhase.Entering, Tag(nameof(ProcessAsync)));
            // Catch-up: SetLadder can publish inside InitAsync before this
            // executor is registered.
            exe.OnMarket(PriceUpdate);
            exe.Wake();
            // Returning here means the executor's status is read only on later calls, once it is
            // found in Executors.
            return;
        }

        // Completed becomes Completed after phase Entered, Cancelled becomes Cancelled, and Failed
        // or Closed become Failed with Error; any other executor status leaves the worker
        // unchanged until a later call.
        switch (exe.Status)
        {
            case EngineExecutorStatus.Completed:
            {
                SetPhase(EngineWorkerPhase.Entered, Tag(nameof(ProcessAsync)));
                SetStatus(EngineWorkerStatus.Completed,
                          EngineWorkerReason.Completed,
                          Tag(nameof(ProcessAsync)));
                break;
            }
            case EngineExecutorStatus.Cancelled:
                SetStatus(EngineWorkerStatus.Cancelled,
                          EngineWorkerReason.Canceled,
                          Tag(nameof(ProcessAsync)));
                break;
            case EngineExecutorStatus.Failed:
            case EngineExecutorStatus.Closed:
                SetStatus(EngineWorkerStatus.Failed,
                          EngineWorkerReason.Error,
                          Tag(nameof(ProcessAsync)));
                break;
        }
    }

    protected override Task<bool> ProcessPriceUpdatedAsync(Stock.Stream.StockPriceUpdate update,
                                                           CancellationToken ct)
    {
        // The update is filtered to the scope's runner, and ApplyBook's result is returned as an
        // already completed task.
        return Task.FromResult(ApplyBook(update, Scope.RunnerId));
    }
}

/// <summary>
/// Declares no fields of its own, so its JSON holds only the inherited Phase.
/// </summary>
public sealed class LimitWorkerSetting : EngineWorkerSetting;
