using Microsoft.Extensions.Logging;
using GalmeLia.Engine.Runtime;
using GalmeLia.Engine.Storage;
using GalmeLia.Stock;

namespace GalmeLia.Engine.Tasks;

/// <summary>
/// Immutable dependency bundle the host builds once and hands to tasks. There is no
/// service-locator static for these — a task cannot reach the store, logger, runtime,
/// or stock any way but through here.
/// </summary>
public sealed record EngineTaskContext(IStock Stock, StockType StockType, string Account, IEngineStore Store, ILogger Logger, EngineRuntime Runtime);
