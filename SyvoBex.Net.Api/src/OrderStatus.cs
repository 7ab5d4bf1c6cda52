/*
 * Nine order states; Cancelled, not Pending, is value 0 and so is the default.
 */
namespace SyvoBex.Net.Api.Enums;

public enum OrderStatus
{
    Cancelled = 0,
    Failed = 1,
    Matched = 2,
    PartiallyMatched = 3,
    Pending = 4,
    Unmatched = 5,
    Won = 6,
    Lost = 7,
    Voided = 8,
}
