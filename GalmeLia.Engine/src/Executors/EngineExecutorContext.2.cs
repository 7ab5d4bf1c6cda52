/*
 * Groups the store, journal, notifier, order API, currency, logger, cancellation token and runtime
 * that an executor works with.
 */
using Microsoft.Extensions.Logging;
using GalmeLia.Engine.Orders;
using GalmeLia.Engine.Journal;
using GalmeLia.Engine.Runtime;
using GalmeLia.Engine.Notifications;
using GalmeLia.Engine.Storage;

namespace GalmeLia.Engine.Executors;

public sealed record EngineExecutorContext(
  IEngineStore Store,
  IEngineJournal Journal,
  IEngineNotifier Notifier,
  EngineOrderApi OrderApi,
  Currency Currency,
  ILogger Logger,
  CancellationToken CancelToken,
  EngineRuntime Runtime);
