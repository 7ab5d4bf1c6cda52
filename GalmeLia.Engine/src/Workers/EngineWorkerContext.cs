using Microsoft.Extensions.Logging;
using GalmeLia.Engine.Executors;
using GalmeLia.Engine.Journal;
using GalmeLia.Engine.Notifications;
using GalmeLia.Engine.Runtime;
using GalmeLia.Engine.Storage;

namespace GalmeLia.Engine.Workers;

/// <summary>Bundles the engine services a worker needs, so they are not passed one by one.</summary>
/// <param name="Store">Where tasks and workers are saved.</param>
/// <param name="Journal">Where its decisions and events are recorded.</param>
/// <param name="Notifier">Where alerts are sent.</param>
/// <param name="Executors">Creates the executors of a strategy.</param>
/// <param name="Currency">The account currency, passed on to executors for displaying money.</param>
/// <param name="Logger">Writes to the log.</param>
/// <param name="Runtime">Gives the worker its clock, activity tracking and markets.</param>
public sealed record EngineWorkerContext(
    IEngineStore Store,
    IEngineJournal Journal,
    IEngineNotifier Notifier,
    EngineExecutorFactory Executors,
    Currency Currency,
    ILogger Logger,
    EngineRuntime Runtime);
