/*
 * Looks up the market and runner named in its settings, builds a runner scope from them and asks
 * the host to open one worker for it. If the market or runner is not found, or no worker is
 * opened, the task marks itself Failed with reason Error.
 */
using GalmeLia.Engine.Workers;
using GalmeLia.Stock.Markets;
using System.Text.Json.Serialization.Metadata;

namespace GalmeLia.Engine.Tasks;

public sealed class LimitTask : EngineTask<LimitTaskSetting>
{
    public LimitTask(EngineTaskContext context, LimitTaskSetting settings)
        : base(context, settings)
    { }

    public override EngineTaskType Type => EngineTaskType.Limit;
    protected override JsonTypeInfo<LimitTaskSetting> SettingInfo
        => EngineJsonContext.Default.LimitTaskSetting;

    protected internal override async Task LaunchAsync(EngineHost host, CancellationToken ct)
    {
        StockMarket? market = await Context.Runtime.Markets.GetMarketAsync(Settings.EventId, Settings.MarketId, ct).ConfigureAwait(false);
        StockRunner? runner = market?.Runner(Settings.RunnerId);
        if (market is null || runner is null)
        {
            SetStatus(EngineTaskStatus.Failed, EngineTaskStopReason.Error);
            return;
        }

        // StartAt is read as Unix milliseconds; a null StartAt leaves StartTime at default, and a
        // null runner Title falls back to the runner Id.
        var scope = new EngineRunnerScope
        {
            MarketId = market.Id,
            EventId = market.Event.Id,
            EventName = market.Event.Name ?? string.Empty,
            StartTime = market.Event.StartAt is long t
                ? DateTimeOffset.FromUnixTimeMilliseconds(t).UtcDateTime
                : default,
            RunnerName = runner.Title ?? runner.Id,
            RunnerId = runner.Id,
        };

        // A null result means no worker was opened, so the task is failed here.
        if (await host.OpenWorkerAsync(this, market, scope, ct).ConfigureAwait(false) is not EngineWorker)
            SetStatus(EngineTaskStatus.Failed, EngineTaskStopReason.Error);
    }
}
