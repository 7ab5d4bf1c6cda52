using GalmeLia.Engine;
using GalmeLia.Engine.Catalog;
using GalmeLia.Engine.Journal;
using GalmeLia.Engine.Notifications;
using GalmeLia.Engine.Runtime;
using GalmeLia.Engine.Storage;
using GalmeLia.Engine.Tasks;
using GalmeLia.Replay.Exchange;
using GalmeLia.Replay.Reading;
using GalmeLia.Replay.Records;
using GalmeLia.Replay.Tape;
using GalmeLia.Stock;
using GalmeLia.Stock.Markets;
using GalmeLia.Stock.Orders;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Logging.Abstractions;

namespace GalmeLia.Replay.Running;

/// <summary>
/// Runs a task hour through the real engine, over a recorded tape.
///
/// <para><b>The engine is not reimplemented here.</b> The replay supplies what
/// the engine needs from outside: a clock, an exchange and a store.</para>
///
/// <para><b>Determinism</b> comes from running the real code on one clock. The
/// engine asks <see cref="ReplayClock"/> what time it is, and its timers fire
/// when the clock reaches them. When nothing is scheduled the clock stands
/// still, so there is no wall-clock wait anywhere.</para>
/// </summary>
public static class HourRun
{
  /// <summary>
  /// How long the replay waits for the engine to go quiet. A wall-clock guard: a
  /// stuck settle must not hang the library, and a timeout is reported rather
  /// than thrown.
  /// </summary>
  public static readonly TimeSpan SettleTimeout = TimeSpan.FromSeconds(30);

  /// <summary>
  /// Runs the engine on <paramref name="task"/> over <paramref name="tape"/>.
  /// The task is a function rather than a value because it is built from the
  /// recorded market it is about to be given.
  /// </summary>
  /// <param name="catalog">The engine's catalog, passed to the host as is.</param>
  /// <param name="logger">The engine's log, if a replay wants it.</param>
  public static async Task<HourResult> RunAsync(
    HourTape tape, Func<RecordedMarket, EngineTaskSetting> task,
    ReplaySettings settings,
    EngineCatalog? catalog = null, ILogger? logger = null, CancellationToken ct = default)
  {
    // The engine's clock starts at the market's start, not at the first event.
    var clock = new ReplayClock(tape.Market.Start);
    var stock = new ReplayStock(tape.Market, clock, settings);

    var runtime = new EngineRuntime(clock, new EngineActivity(),
      new StockMarketManager(stock, logger ?? NullLogger.Instance));

    var store = new MemoryEngineStore();
    await using var host = new EngineHost(stock, StockType.Polymarket, store,
      NullEngineJournal.Instance, SilentNotifier.Instance, Currency.Polymarket,
      logger ?? NullLogger.Instance, runtime, catalog);

    try
    {
      // The task is built from the recorded market, and its start-up work settles at the market's
      // start, before any event is applied.
      await host.StartAsync(task(tape.Market), ct).ConfigureAwait(false);
      await SettleAsync(runtime, ct).ConfigureAwait(false);
      foreach (var evt in tape.Events)
      {
        ct.ThrowIfCancellationRequested();
        // Activations due before this event run first, each at its own instant, so none is applied
        // late at the event's time.
        await ActivateAsync(stock, clock, runtime, evt.Micros, ct).ConfigureAwait(false);
        // Move the clock before applying the event, so timers due by then fire and settle on the
        // pre-event state; the engine then reacts to the event at its own instant.
        clock.AdvanceTo(RecordTime.FromMicros(evt.Micros));
        await SettleAsync(runtime, ct).ConfigureAwait(false);
        stock.Apply(evt);
        await SettleAsync(runtime, ct).ConfigureAwait(false);
      }

      // Activations still pending run up to the tape's end, then the hour ends
      // on the market's own clock, not on the last event.
      await ActivateAsync(stock, clock, runtime, tape.EndMicros, ct).ConfigureAwait(false);
      // The clock never moves backwards, so if the market ends before the last event it stays
      // where it is.
      clock.AdvanceTo(tape.Market.End);
      await SettleAsync(runtime, ct).ConfigureAwait(false);

      // The hour is over: close the market and let the engine react to it.
      stock.Close();
      await SettleAsync(runtime, ct).ConfigureAwait(false);

      // Move past the end, so timers due just after the close fire before the
      // run is read.
      clock.AdvanceTo(tape.Market.End + CloseGrace);
      await SettleAsync(runtime, ct).ConfigureAwait(false);

      // The store is read while the host is still alive; the host is disposed only when the method
      // returns.
      return new HourResult(tape.Market, stock.Orders, stock.Fills, workers: store.Workers);
    }
    catch (TimeoutException e)
    {
      // A run that would not settle is a result, not a crash.
      return new HourResult(tape.Market, stock.Orders, stock.Fills, e.Message,
        store.Workers);
    }
  }

  /// <summary>Activates the activations due at or before <paramref name="until"/>.</summary>
  private static async Task ActivateAsync(ReplayStock stock, ReplayClock clock,
    EngineRuntime runtime, long until, CancellationToken ct)
  {
    // The next activation is read again on each pass, so one that becomes due by the limit during
    // the loop also runs.
    while (stock.NextActivation is { } at && at <= until)
    {
      var time = RecordTime.FromMicros(at);

      // Move the clock up to the activation first, so the engine work due on
      // the way runs at its own instant.
      if (time > clock.GetUtcNow())
      {
        clock.AdvanceTo(time);
        await SettleAsync(runtime, ct).ConfigureAwait(false);
      }

      stock.Activate(at);
      await SettleAsync(runtime, ct).ConfigureAwait(false);
    }
  }

  /// <summary>
  /// Waits until the engine's activity goes idle, failing with a
  /// <see cref="TimeoutException"/> after <see cref="SettleTimeout"/>.
  /// </summary>
  private static async Task SettleAsync(EngineRuntime runtime, CancellationToken ct)
  {
    try
    {
      // The timeout is wall-clock time. Cancellation surfaces as OperationCanceledException, which
      // the caller does not catch.
      await runtime.Activity.WhenIdleAsync(ct).WaitAsync(SettleTimeout, ct).ConfigureAwait(false);
    }
    catch (TimeoutException)
    {
      // Say what is still pending, because "did not settle" without it sends
      // the investigation back to guessing.
      throw new TimeoutException(
        $"The engine did not go quiet within {SettleTimeout.TotalSeconds:0} s at {runtime.Now:HH:mm:ss.fff}; {runtime.Activity.Pending} piece(s) of work pending");
    }
  }

  /// <summary>
  /// How far past the hour's end the clock is moved before the run is read.
  /// </summary>
  private static readonly TimeSpan CloseGrace = TimeSpan.FromSeconds(10);
}
