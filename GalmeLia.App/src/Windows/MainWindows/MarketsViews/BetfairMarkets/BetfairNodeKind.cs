namespace GalmeLia.App.Windows.MainWindows.MarketsViews.BetfairMarkets
{
    /// <summary>
    /// What one Browse sidebar row is.
    /// </summary>
    public enum BetfairNodeKind
    {
        /// <summary>
        /// A sport.
        /// </summary>
        Sport,

        /// <summary>
        /// A country or region.
        /// </summary>
        Country,

        /// <summary>
        /// One race.
        /// </summary>
        Race,

        /// <summary>
        /// One event.
        /// </summary>
        Event,

        /// <summary>
        /// One market.
        /// </summary>
        Market,

        /// <summary>
        /// The placeholder shown while a level is still loading.
        /// </summary>
        Loading,
    }
}
