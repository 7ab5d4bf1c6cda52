using GalmeLia.Engine;
using GalmeLia.Engine.Tasks;
using GalmeLia.Engine.Workers;
using GalmeLia.Stock.Markets;
using System.Text.Json.Serialization.Metadata;

namespace Polymarket.Engine.TennisPoint;

/// <summary>
/// Trades a tennis match point by point. On each new score the runner is
/// backed if it is serving (when required), its price is in range, the
/// spread is tight and the model's price for it after winning the point
/// lies enough rungs below the entry. Once the back is matched it is
/// laid at that price. When the score moves on the point is over: a
/// standing back is cancelled and the point is tallied.
/// </summary>
public sealed class TennisPointTask(
    EngineTaskContext context, TennisPointTaskSetting settings)
    : EngineTask<TennisPointTaskSetting>(context, settings)
{
    /// <summary>
    /// The type and setting schema identify this task to the engine, so both must stay stable while
    /// persisted tasks exist.
    /// </summary>
    public override EngineTaskType Type { get { return PolymarketTaskTypes.TennisPoint; } }
    protected override JsonTypeInfo<TennisPointTaskSetting> SettingInfo { get { return PolymarketEngineJsonContext.Default.TennisPointTaskSetting; } }

    protected override async Task LaunchAsync(EngineHost host, CancellationToken ct)
    {
        // A missing market or runner is not retried; the task fails with NoMarketData.
        StockMarket? market = await Context.Runtime.Markets.GetMarketAsync(Settings.EventId, Settings.MarketId, ct).ConfigureAwait(false);
        StockRunner? runner = market?.Runner(Settings.RunnerId);

        if (market == null || runner == null)
        {
            SetStatus(EngineTaskStatus.Failed, EngineTaskStopReason.NoMarketData);
            return;
        }

        EngineRunnerScope scope = new EngineRunnerScope
        {
            MarketId = market.Id,
            EventId = market.Event.Id,
            EventName = market.Event.Name ?? string.Empty,
            StartTime = market.Event.StartAt == null ? default : DateTimeOffset.FromUnixTimeMilliseconds(market.Event.StartAt.Value).UtcDateTime,
            RunnerName = runner.Title ?? runner.Id,
            RunnerId = runner.Id,
        };

        var worker = await OpenWorkerAsync(host, market, scope, ct).ConfigureAwait(false);
        // A worker that cannot be opened is reported with the same reason as missing market data.
        if (worker == null)
        {
            SetStatus(EngineTaskStatus.Failed, EngineTaskStopReason.NoMarketData);
        }
    }
}
