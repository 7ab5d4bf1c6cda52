/*
 * Base worker setting whose Phase is persisted by EngineWorker.SetPhase.
 */
using System.Text.Json.Serialization.Metadata;

namespace GalmeLia.Engine.Workers;

public abstract class EngineWorkerSetting
{
    public EngineWorkerPhase Phase
    {
        get;
        set;
    }
}
