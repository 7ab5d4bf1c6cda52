namespace GalmeLia.Engine.Workers;

/// <summary>
/// Where a worker is in its own life, kept on its setting; every worker starts Idle.
/// </summary>
public enum EngineWorkerPhase : byte
{
    Idle = 0,
    Entering = 1,
    Entered = 2,
    OpenPosition = 3,
    ClosePosition = 4,
}
