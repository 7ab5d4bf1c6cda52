namespace GalmeLia.Engine.Executors;

/// <summary>
/// Where an executor is. It starts Pending and stays there while its order works; Completed,
/// Cancelled and Failed are final.
/// </summary>
public enum EngineExecutorStatus : byte
{
    Pending = 0,
    Active = 1,
    Completed = 2,
    Cancelled = 3,
    Failed = 4,
    Closed = 5,
}
