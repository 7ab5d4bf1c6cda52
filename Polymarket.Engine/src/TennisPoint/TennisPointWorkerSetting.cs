using GalmeLia.Engine.Workers;

namespace Polymarket.Engine.TennisPoint;

/// <summary>
/// These counters are persisted with the worker. Won plus Lost can fall short of Cycles.
/// </summary>
public sealed class TennisPointWorkerSetting : EngineWorkerSetting
{
    /// <summary>Points traded.</summary>
    public int Cycles { get; set; }

    /// <summary>Points the backed runner won.</summary>
    public int Won { get; set; }

    /// <summary>Points the backed runner lost.</summary>
    public int Lost { get; set; }
}
