namespace GalmeLia.App.Windows.ConnectionWindows.ConnectionViews.ExchangeViews
{
    /// <summary>
    /// Where the Create Access stage stands.
    /// </summary>
    public enum BetfairLicenseStage
    {
        /// <summary>
        /// Checking is 0, so an unset or default stage reads Checking.
        /// </summary>
        Checking,
        Email,
        Code,
        Working,
        Done,
        Failed,
    }
}
