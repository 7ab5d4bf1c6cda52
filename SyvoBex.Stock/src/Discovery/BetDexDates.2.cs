/*
 * Five date categories; All is zero, so it is the default value.
 */
namespace SyvoBex.Stock.Discovery;

public enum BetDexDates
{
    All,
    Live,
    Today,
    Tomorrow,
    After,
}
