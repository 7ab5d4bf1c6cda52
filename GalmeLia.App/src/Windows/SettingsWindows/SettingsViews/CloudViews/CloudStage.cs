namespace GalmeLia.App.Windows.SettingsWindows.SettingsViews.CloudViews
{
    /// <summary>
    /// One stage of the Betfair Cloud connection block.
    /// </summary>
    public enum CloudStage
    {
        /// <summary>
        /// Unavailable is 0; inserting members above it changes every later value.
        /// </summary>
        Unavailable,
        Checking,
        Offline,
        EnterCode,
        Review,
        Waiting,
        Connected,
    }
}
