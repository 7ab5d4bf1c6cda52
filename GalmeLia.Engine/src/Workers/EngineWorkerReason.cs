namespace GalmeLia.Engine.Workers;

/// <summary>
/// Why a worker reached its status.
/// </summary>
public enum EngineWorkerReason : byte
{
    None = 0,
    Completed = 1,
    Canceled = 2,
    Manual = 3,
    MarketClosed = 4,
    Error = 5,
    Exception = 6,
    SerializeError = 7,
}
