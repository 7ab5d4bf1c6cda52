/*
 * Kinds of Betfair node, Sport through Market, plus a separate Loading kind.
 */
namespace GalmeLia.App.Windows.MainWindows.MarketsViews.BetfairMarkets
{
    public enum BetfairNodeKind
    {
        Sport,
        Country,
        Race,
        Event,
        Market,
        Loading
    }
}
