/*
 * Registers the tennis-point task type with an engine catalog, pairing a task factory and its JSON
 * setting type with a worker factory.
 */
using Polymarket.Engine.TennisPoint;
using GalmeLia.Engine.Catalog;
using GalmeLia.Engine.Tasks;
using GalmeLia.Engine.Workers;

namespace Polymarket.Engine;

public static class PolymarketEngine
{
    /// <summary>
    /// Each worker gets its own newly constructed TennisPointWorkerSetting, while task settings are
    /// read through the engine's JSON context.
    /// </summary>
    public static EngineCatalog Register(EngineCatalog catalog) =>
        catalog.AddTask(
            EngineTaskType.PolymarketTennisPoint,
            (context, setting) => new TennisPointTask(context, setting),
            PolymarketEngineJsonContext.Default.TennisPointTaskSetting)
            .AddWorker<TennisPointTask>(
                (task, scope, context) =>
                    new TennisPointWorker(task, scope, context, new TennisPointWorkerSetting()));
}
