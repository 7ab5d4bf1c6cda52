/*
 * Lock action choice; None is 0, the value a field of this type holds when nothing is set.
 */
namespace SyvoBex.Net.Api;

public enum MarketLockAction
{
    None = 0,
    CancelUnmatchedLiquidity = 1,
}
