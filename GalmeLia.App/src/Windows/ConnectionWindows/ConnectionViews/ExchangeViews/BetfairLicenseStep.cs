namespace GalmeLia.App.Windows.ConnectionWindows.ConnectionViews.ExchangeViews
{
    /// <summary>
    /// Where one step of the licence journey stands.
    /// </summary>
    public enum BetfairLicenseStep
    {
        /// <summary>
        /// Pending is 0, the value an unassigned step field holds.
        /// </summary>
        Pending,
        Active,
        Done,
        Failed,
    }
}
