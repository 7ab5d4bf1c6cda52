namespace GalmeLia.Engine.Executors;

/// <summary>
/// Why an executor reached its status. Cancelled is a cancel the exchange confirmed, Canceled a
/// token that was cancelled.
/// </summary>
public enum EngineExecutorReason : byte
{
    Ok = 0,
    Completed = 1,
    Cancelled = 2,
    Canceled = 3,
    Exception = 4,
    ApiError = 5,
    BetNotFound = 6,
    PlaceError = 7,
    OrderFinished = 8,
    MinBetSize = 9,
    Expired = 10,
}
