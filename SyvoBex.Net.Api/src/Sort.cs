/*
 * Ascending or descending order, with ASC as 0 and so the default.
 */
namespace SyvoBex.Net.Api;

public enum Sort
{
    ASC = 0,
    DESC = 1,
}
