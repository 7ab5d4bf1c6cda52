namespace GalmeLia.Engine.Workers;

// The shared lifecycle setting, persisted with the instance and restored on restart.
public abstract class EngineWorkerSetting
{
    /// <summary>
    /// Where this instance is in its own life, starting at Idle. Lives on the setting so it is
    /// persisted and survives restarts like the rest of it (the engine calls RestoreSetting),
    /// and it changes on the worker's OWN run, when ProcessAsync advances it.
    /// </summary>
    public EngineWorkerPhase Phase { get; set; }
}
