/*
 * For is 0 and Against is 1; this enum is declared in the Enums sub-namespace.
 */
namespace SyvoBex.Net.Api.Enums;

public enum Side
{
    For = 0,
    Against = 1,
}
