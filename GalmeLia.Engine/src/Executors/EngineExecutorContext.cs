using Microsoft.Extensions.Logging;
using GalmeLia.Engine.Journal;
using GalmeLia.Engine.Notifications;
using GalmeLia.Engine.Orders;
using GalmeLia.Engine.Runtime;
using GalmeLia.Engine.Storage;

namespace GalmeLia.Engine.Executors;

/// <summary>
/// The engine's services handed to every EngineExecutor
/// </summary>
public sealed record EngineExecutorContext(
    IEngineStore Store,

    IEngineJournal Journal,

    IEngineNotifier Notifier,

    EngineOrderApi OrderApi,

    Currency Currency,

    ILogger Logger,

    CancellationToken CancelToken,

    EngineRuntime Runtime
);
