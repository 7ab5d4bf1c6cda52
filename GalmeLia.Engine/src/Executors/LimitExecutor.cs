/*
 * Places one limit order for whatever size is still unmatched, then waits for it. When the order
 * ends, the outcome is mapped to the executor's own status.
 */
using System.Text.Json;
using System.Text.Json.Serialization.Metadata;
using GalmeLia.Engine.Orders;
using GalmeLia.Engine.Workers;

namespace GalmeLia.Engine.Executors;

public sealed class LimitExecutor(EngineWorker worker, EngineExecutorSetting setting) :
  EngineExecutor<EngineExecutorSetting>(worker, setting)
{
  public override EngineExecutorType Type => EngineExecutorType.Limit;
  protected override JsonTypeInfo<EngineExecutorSetting> SettingInfo => EngineJsonContext.Default.EngineExecutorSetting;

  public override async Task ProcessAsync(CancellationToken ct)
  {
    if (ProcessingDenied()) return;

    // While an order exists, this only checks its outcome and never places another order.
    if (Current is { } current)
    {
      // A finished order other than Completed marks the executor Failed with OrderFinished. An
      // order that is neither live nor finished changes nothing.
      if (current.Status.IsLive()) return;
      if (current.Status.IsCompleted())
        SetStatus(EngineExecutorStatus.Completed, EngineExecutorReason.Completed, Tag(nameof(ProcessAsync)));
      else if (current.Status.IsFinished())
        SetStatus(EngineExecutorStatus.Failed, EngineExecutorReason.OrderFinished, Tag(nameof(ProcessAsync)));
      return;
    }

    // Example: Size 10 with 8 matched leaves 2. If 2 is below MinBetSize, the executor completes
    // instead of placing an order that small.
    var remaining = Size - (Fill.SizeMatched ?? 0m);
    if (remaining < MinBetSize)
    {
      SetStatus(EngineExecutorStatus.Completed, EngineExecutorReason.MinBetSize, Tag(nameof(ProcessAsync)));
      return;
    }

    await PlaceAsync(new EngineOrder(this)
    {
      Price = Price,
      Size = remaining
    }, ct).ConfigureAwait(false);
  }
}
