/*
 * RetainUnmatched is 0 and so is the default; this enum sits in the Enums sub-namespace.
 */
namespace SyvoBex.Net.Api.Enums;

public enum MatchBehavior
{
    RetainUnmatched = 0,
    CancelUnmatched = 1,
}
