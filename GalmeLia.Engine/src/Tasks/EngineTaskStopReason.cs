namespace GalmeLia.Engine.Tasks;

/// <summary>
/// Why a task stopped; Unset while it runs.
/// </summary>
public enum EngineTaskStopReason : byte
{
    Unset = 0,
    UserStopped = 1,
    Error = 2,
    NoMarketData = 3,
}
