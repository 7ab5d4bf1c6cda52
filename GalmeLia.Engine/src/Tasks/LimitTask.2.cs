/*
 * Opens a limit task by looking up the configured market and runner, building the runner scope its
 * single worker receives, and asking the host to open that worker. A missing market, a missing
 * runner or a refused worker marks the task Failed with reason Error.
 */
using System.Text.Json.Serialization.Metadata;

using GalmeLia.Engine.Runtime;
using GalmeLia.Engine.Workers;

namespace GalmeLia.Engine.Tasks;

/// <summary>
/// One (market, runner) bound when the task opens — the worker's scope.
/// </summary>
public sealed class LimitTask(EngineTaskContext context, LimitTaskSetting settings) :
    EngineTask<LimitTaskSetting>(context,
                                 settings)
{

    public override EngineTaskType Type => EngineTaskType.Limit;

    protected override JsonTypeInfo<LimitTaskSetting> SettingInfo => EngineJsonContext
        .Default
        .LimitTaskSetting;

    protected internal override async Task LaunchAsync(EngineHost host,
                                                       CancellationToken ct)
    {
        var market = await Stock.GetMarketAsync(Settings.MarketId, ct)
                                .ConfigureAwait(false);
        // The null-conditional skips the runner lookup on a missing market, so both misses reach
        // the same failure branch.
        var runner = market?.Runner(Settings.RunnerId);
        if (market == null || runner == null)
        {
            SetStatus(EngineTaskStatus.Failed, EngineTaskStopReason.Error);
            return;
        }

        // Absent event fields become empty strings, a missing start becomes default(DateTime), and
        // a runner without a title is named by its Id.
        var scope = new EngineRunnerScope
        {
            MarketId    = market.Id,
            EventId     = market.EventId ?? string.Empty,
            EventName   = market.EventName ?? string.Empty,
            StartTime   = market.StartAt?.UtcDateTime ?? default,
            RunnerName  = runner.Title ?? runner.Id,
            RunnerId    = runner.Id
        };

        var worker = await host.OpenWorkerAsync(this, market, scope, ct)
                               .ConfigureAwait(false);

        if (worker == null)
            SetStatus(EngineTaskStatus.Failed, EngineTaskStopReason.Error);
    }
}
