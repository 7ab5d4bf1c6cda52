/*
 * Nine lifecycle states; Initializing is 0, so any field left unset holds it.
 */
namespace SyvoBex.Net.Api;

public enum Status
{
    Initializing = 0,
    Open = 1,
    Locking = 2,
    Locked = 3,
    Settling = 4,
    Settled = 5,
    Voiding = 6,
    Voided = 7,
    Closed = 8,
}
