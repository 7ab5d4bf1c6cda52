/*
 * Seven status values with explicit numbers; Pending is 0 and so is the default.
 */
namespace SyvoBex.Net.Api;

public enum InternalStatus
{
    Pending = 0,
    InProgress = 1,
    ToBeConfirmed = 2,
    Confirming = 3,
    Confirmed = 4,
    Flagged = 5,
    Failed = 6,
}
